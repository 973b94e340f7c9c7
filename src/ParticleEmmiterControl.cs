/*
 * Plays or stops every particle system on this object and its children through Play/Stop(true),
 * using the list from ScriptManager's per-transform cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleEmmiterControl : MonoBehaviour
{
    public List<ParticleSystem> ParticleSystems
    {
        get
        {
            return ScriptManager.GetComponentsSelf<ParticleSystem>(transform);
        }
    }

    public void Stop()
    {
        ParticleSystems.ForEach(x => x.Stop(true));
    }

    public void Start()
    {
        ParticleSystems.ForEach(x => x.Play(true));
    }
}
