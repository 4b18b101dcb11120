/*
 * At Start, collects all child particle systems, including inactive ones; Launch then activates
 * each one's GameObject.
 */
using UnityEngine;

public class Games_CompleteEffect : MonoBehaviour
{
    private ParticleSystem[] ParticleSystemArr;

    private void Start()
    {
        ParticleSystemArr = gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    public void Launch()
    {
        foreach (ParticleSystem par in ParticleSystemArr)
        {
            par.gameObject.SetActive(true);
        }
    }
}
