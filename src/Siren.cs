/*
 * Turns a siren on or off by enabling the child PoliceBlinker and playing or stopping the child
 * Horn together, and resets it to off each time the object is enabled.
 */
using UnityEngine;

public class Siren : MonoBehaviour
{
    public const float LIFE_TIME = 300.0f;
    
    public AudioClip hornClip;
    
    public bool Active { get; private set; }

    private PoliceBlinker blinker;

    private Horn horn;

    private void Awake()
    {
        // Passing true also finds these children while they are inactive.
        horn = GetComponentInChildren<Horn>(true);
        blinker = GetComponentInChildren<PoliceBlinker>(true);
    }

    private void OnEnable()
    {
        SetActive(false);
    }

    public void SetActive(bool active)
    {
        Active = active;
            
        blinker.enabled = active;

        if (active)
        {
            horn.Play();
        }
        else
        {
            horn.Stop();
        }
    }
}
