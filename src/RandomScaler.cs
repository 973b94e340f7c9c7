using UnityEngine;

public class RandomScaler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    private bool _firstUpdateDone;
    // Update is called once per frame
    void Update()
    {
        // Runs once. y becomes a random 0.3x to 1.8x of its current value, e.g. 2 gives 0.6 to
        // 3.6.
        if (_firstUpdateDone)
        {
            return;
        }

        _firstUpdateDone = true;

        transform.localScale = new Vector3(
            transform.localScale.x,
            Random.Range(transform.localScale.y*0.3f, transform.localScale.y + transform.localScale.y*0.8f),
            transform.localScale.z);
    }
}
