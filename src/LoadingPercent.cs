/*
 * Loads the "InGame" scene asynchronously when LogoToInGame is called, writing a blended loading
 * fraction to GlobalValues.GameValues each frame until the load finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPercent : MonoBehaviour
{
    public GameObject NumberObj;

    public void LogoToInGame()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return null;

        AsyncOperation _ao = SceneManager.LoadSceneAsync("InGame");
        _ao.allowSceneActivation = false;

        while (!_ao.isDone)
        {
            GlobalValues.GameValues.LoadingPercent1 = _ao.progress;
            // Weights scene progress and LoadingPercent2 equally, e.g. 0.9 and 0.5 give 0.7.
            GlobalValues.GameValues.LoadingPercent = GlobalValues.GameValues.LoadingPercent1 * 0.5f + GlobalValues.GameValues.LoadingPercent2 * 0.5f;

            // With activation held back, Unity stops progress at 0.9, so without this the loop
            // never ends.
            if (_ao.progress >= 0.9f)
            {
                _ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
