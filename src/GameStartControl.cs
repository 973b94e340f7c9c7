using System;
using System.Collections;
using UnityEngine;

public class GameStartControl : MonoBehaviour
{
    public event Action GameAlmostBegin;
    public event Action GameBegin;

    public bool IsPlaying { get; private set; }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(GameWait());
    }

    /// <summary>
    /// GameAlmostBegin fires at 14 s and GameBegin at 15 s, unless a skipped intro has already
    /// raised both.
    /// </summary>
    private IEnumerator GameWait()
    {
        yield return new WaitForSeconds(14);

        if (IsPlaying)
        {
            yield break;
        }

        GameAlmostBeginMethod();

        yield return new WaitForSeconds(1);

        OnGameBegin();
    }

    public void GameAlmostBeginMethod()
    {
        if (GameAlmostBegin != null)
        {
            GameAlmostBegin();
        }
    }

    public void OnGameBegin()
    {
        if (GameBegin != null)
        {
            GameBegin();
        }

        // Set after the handlers run, so handlers still see IsPlaying as false.
        IsPlaying = true;
    }
}
