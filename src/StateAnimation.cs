/*
 * Plays the Animator's Fade state at start; StartAnimation switches it to FadeOut.
 */
using UnityEngine;

public class StateAnimation : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animator>().Play("Fade");
    }

    void Update()
    {

    }

    void StartAnimation()
    {
        GetComponent<Animator>().Play("FadeOut");
    }
}
