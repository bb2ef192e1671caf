/*
 * On start, loads the scene named in Load's singleton asynchronously, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return Application.LoadLevelAsync(Load.GetInstance().loadName);
    }
}
