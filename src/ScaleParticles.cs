/*
 * Caches each child particle system's start size in one flat list, followed by its renderer's
 * length and velocity scales when it has a renderer, then rewrites those values scaled by screen
 * aspect. CacheParticleScale must run first, and the same children and renderers must exist in
 * both calls, because ResetParticleScale reads the list by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaleParticles : MonoBehaviour
{
    private List<float> m_initialSizes = new List<float>();

    public void CacheParticleScale()
    {
        ParticleSystem[] pss = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            m_initialSizes.Add(pss[i].startSize);
            var pssr = pss[i].GetComponent<ParticleSystemRenderer>();
            if (pssr)
            {
                m_initialSizes.Add(pssr.lengthScale);
                m_initialSizes.Add(pssr.velocityScale);
            }
        }
    }

    public void ResetParticleScale()
    {
        // Screens narrower than the 720x1280 design scale every value by their aspect over the
        // design's, and other screens restore the cached values. For 1080x2400, 0.45 / 0.5625
        // gives 0.8.
        float designedAspect = 720.0f / 1280.0f;
        float realityAspect = (float)Screen.width / Screen.height;
        float aspectFactor = realityAspect / designedAspect;

        int index = 0;
        ParticleSystem[] pss = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            float scale = 1.0f;
            if (realityAspect < designedAspect)
            {
                scale = aspectFactor;
            }
            else
            {
                scale = 1.0f;
            }

            // index takes one entry for the start size and two more when a renderer exists, which
            // is the order the cache was filled in.
            pss[i].startSize = m_initialSizes[index++] * scale;
            var pssr = pss[i].GetComponent<ParticleSystemRenderer>();
            if (pssr)
            {
                pssr.lengthScale = m_initialSizes[index++] * scale;
                pssr.velocityScale = m_initialSizes[index++] * scale;
            }
        }
    }
}
