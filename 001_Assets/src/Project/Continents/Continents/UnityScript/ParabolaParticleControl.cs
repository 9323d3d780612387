/*
 * Animates a fixed pool of legacy emitter particles as small arcs thrown from a point. OnEnable
 * fills the pool with zero-size particles, InitParticle launches the first free one, and Update
 * moves, grows and retires live ones; a size of 0 marks a free slot. PlaySound plays one random
 * clip from sound.
 */
using System;
using UnityEngine;

[Serializable]
public class ParabolaParticleControl : MonoBehaviour
{
    public int ParticleCount;
    public float ParticleMaxSize;
    public float ParticleMinRangeSize1;
    public float ParticleMinRangeSize2;
    public ParticleEmitter emitter;
    public AudioClip[] sound;
    private Vector3[] Vxyz;
    private float[] StartTime;
    private float[] ScaleTime;
    private Vector3[] PositionOrg;

    public virtual void OnEnable()
    {
        // The pool and its state arrays are set up only when the emitter holds fewer than
        // ParticleCount particles; later enables reuse them.
        if (emitter.particleCount < ParticleCount)
        {
            emitter.Emit(ParticleCount);
            Particle[] particles = emitter.particles;
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].size = 0f;
            }
            emitter.particles = particles;
            if (Vxyz == null)
            {
                Vxyz = new Vector3[ParticleCount];
            }
            if (StartTime == null)
            {
                StartTime = new float[ParticleCount];
            }
            if (PositionOrg == null)
            {
                PositionOrg = new Vector3[ParticleCount];
            }
            if (ScaleTime == null)
            {
                ScaleTime = new float[ParticleCount];
            }
        }
    }

    public virtual void InitParticle(Vector3 posOrg)
    {
        Particle[] particles = emitter.particles;
        // Only the first free slot is launched per call; with every slot in flight the call does
        // nothing.
        for (int i = 0; i < ParticleCount; i++)
        {
            if (particles[i].size <= 0f)
            {
                particles[i].size = UnityEngine.Random.Range(ParticleMinRangeSize1, ParticleMinRangeSize2);
                particles[i].position = posOrg;
                StartTime[i] = Time.time;
                Vxyz[i].x = UnityEngine.Random.Range(-1.5f, 1.5f);
                Vxyz[i].y = UnityEngine.Random.Range(0.2f, 4f);
                Vxyz[i].z = UnityEngine.Random.Range(-1.5f, 1.5f);
                PositionOrg[i] = posOrg;
                particles[i].rotation = UnityEngine.Random.Range(0, 350);
                break;
            }
        }
        emitter.particles = particles;
    }

    public virtual void Update()
    {
        float elapsed;
        Particle[] particles = emitter.particles;
        for (int i = 0; i < ParticleCount; i++)
        {
            if (particles[i].size > 0f)
            {
                elapsed = Time.time - StartTime[i];
                particles[i].position = PositionOrg[i] + (Vxyz[i] * elapsed);
                // 4.9 is half of 9.8, the same drop as g*t*t/2 in Parabola; after 0.5 s a particle
                // with upward speed 2 sits 2*0.5 - 4.9*0.25 = -0.225 relative to its start height.
                float newY = particles[i].position.y - (4.9f * elapsed) * elapsed;
                Vector3 position = particles[i].position;
                position.y = newY;
                particles[i].position = position;
                // Growth is stepwise: 0.05 in size at most every 0.05 s, capped at
                // ParticleMaxSize.
                if ((Time.time - ScaleTime[i]) > 0.05f)
                {
                    particles[i].size += 0.05f;
                    if (particles[i].size >= ParticleMaxSize)
                    {
                        particles[i].size = ParticleMaxSize;
                    }
                    ScaleTime[i] = Time.time;
                }
                // Landing at y 0 frees the slot for InitParticle.
                if (particles[i].position.y <= 0f)
                {
                    particles[i].size = 0f;
                }
            }
        }
        emitter.particles = particles;
    }

    public virtual void PlaySound()
    {
        if (sound.Length > 0)
        {
            SoundManager.CreateOnceAudio(sound[UnityEngine.Random.Range(0, sound.Length)], SoundManager.vol_sound, "EmitterSound");
        }
    }

    public virtual void Main()
    {
    }
}
