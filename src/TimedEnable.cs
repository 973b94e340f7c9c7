using System.Collections;
using UnityEngine;

public class TimedEnable : MonoBehaviour
{
    public Transform ToEnable;
    public float WaitTime;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(WaitTime);
        // Unity's null check also skips an object that was destroyed during the wait.
        if (ToEnable)
        {
            ToEnable.gameObject.SetActive(true);
        }
    }
}
