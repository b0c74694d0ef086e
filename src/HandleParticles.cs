/*
 * Each frame pulls the live particles of this object's ParticleSystem toward the position the
 * object had at Start. Each particle's position moves along each axis by at most Time.deltaTime
 * units, and the changed particles are written back.
 */
using UnityEngine;

public class HandleParticles : MonoBehaviour
{
    public float _fSpeed;
    ParticleSystem particleSystem;
    /// <summary>
    /// GetParticles fills at most this many entries, so any particles beyond 300 are neither read
    /// nor moved this frame.
    /// </summary>
    ParticleSystem.Particle[] mParticles = new ParticleSystem.Particle[300];

    Transform mtTransform;
    Vector3 mv3Pos;

    // Use this for initialization
    void Start ()
    {
        particleSystem = GetComponent<ParticleSystem>();
        mtTransform = this.transform;
        // The target is taken once here, so if the object moves later, particles still head for
        // the starting spot.
        mv3Pos = mtTransform.transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        int a = 0;
        int count = 0;

        count = particleSystem.GetParticles(mParticles);

        while (a < count)
        {
            float x = mParticles[a].position.x;
            float y = mParticles[a].position.y;
            float z = mParticles[a].position.z;

            // Each axis steps separately, so a diagonal approach covers more than deltaTime in
            // total. With x = 2, target 0 and deltaTime 0.02, x becomes 1.98, and it never
            // overshoots the target.
            x = Mathf.MoveTowards(x, mv3Pos.x, Time.deltaTime);
            y = Mathf.MoveTowards(y, mv3Pos.y, Time.deltaTime);
            z = Mathf.MoveTowards(z, mv3Pos.z, Time.deltaTime);

            mParticles[a].position = new Vector3(x,y,z);

            a++;
        }

        // Passing count keeps the particle total unchanged and writes back only the entries that
        // GetParticles filled.
        particleSystem.SetParticles(mParticles,count);
    }
}
