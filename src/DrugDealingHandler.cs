/*
 * Each time the object is enabled, hides the real criminals and shows the dummy criminals and
 * cutscene camera for delayTime seconds, then swaps them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrugDealingHandler : MonoBehaviour
{
    public GameObject cutSceneCam;
    public GameObject dummyCriminals;
    public GameObject realCriminals;
    /// <summary>
    /// Cutscene length in seconds.
    /// </summary>
    public float delayTime;

    private void OnEnable()
    {
        StartCoroutine(PoliceStationHandling());
    }


    IEnumerator PoliceStationHandling()
    {
        realCriminals.SetActive(false);
        dummyCriminals.SetActive(true);
        cutSceneCam.SetActive(true);
        yield return new WaitForSeconds(delayTime);
        cutSceneCam.SetActive(false);
        dummyCriminals.SetActive(false);
        realCriminals.SetActive(true);

    }
}
