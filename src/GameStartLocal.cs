using System.Collections.Generic;
using UnityEngine;

public class GameStartLocal : MonoBehaviour
{
    private GameStartControl _gameStartControl;
    public List<Transform> EnableList;
    public List<Transform> Disable;
    public List<Transform> DisableOnStartList;


    // Use this for initialization
    void Start()
    {
        _gameStartControl = FindObjectOfType<GameStartControl>();
        _gameStartControl.GameBegin += _gameStartControl_GameBegin;

        // Null entries are skipped so that unassigned or destroyed slots don't throw.
        DisableOnStartList.ForEach(x =>
        {
            if(x!=null)
            x.gameObject.SetActive(false);
        });
    }

    private void _gameStartControl_GameBegin()
    {
        // Enabling runs before disabling, so an object in both lists ends up inactive.
        EnableList.ForEach(x =>
        {
            if (x != null)
                x.gameObject.SetActive(true);
        });

        Disable.ForEach(x =>
        {
            if (x != null)
                x.gameObject.SetActive(false);
        });
    }
}
