using UnityEngine;

//Just a subclass of job
public class CriminalJob : Job
{
}
