using UnityEngine;

//Subclass of job
public class ReputationJob : Job
{
}
