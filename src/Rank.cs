/*
 * Groups a rank's name, named needs as integers, and an Advantage array.
 */
using System.Collections.Generic;

public class Rank
{
    string Name { get; set; }
    Dictionary<string , int> Needs { get; set; }
    Advantage[] Advantages { get; set; }
}
