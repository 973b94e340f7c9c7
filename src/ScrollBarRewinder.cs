/*
 * Each time the object is enabled, waits one frame and then sets the sibling Scrollbar's value to
 * ScrollToOnEnable, which is 1 by default.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarRewinder : MonoBehaviour
{
    private Scrollbar _scrollbar;
    public float ScrollToOnEnable = 1f;

    public Scrollbar Scrollbar
    {
        get { return _scrollbar ?? (_scrollbar = GetComponent<Scrollbar>()); }
    }

    void OnEnable()
    {
        StartCoroutine(RewindCor());
    }

    private IEnumerator RewindCor()
    {
        yield return null;
        Scrollbar.value = ScrollToOnEnable;
    }
}
