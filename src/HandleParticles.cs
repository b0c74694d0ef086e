using UnityEngine;

public class HandleParticles : MonoBehaviour
{
    public float _fSpeed;
    ParticleSystem particleSystem;
    /// <summary>
    /// Only the first 300 live particles are read and moved. Any beyond that are left where they
    /// are.
    /// </summary>
    ParticleSystem.Particle[] gos = new ParticleSystem.Particle[300];

    Transform mtParent;
    Vector3 mv3Pos;

    // Use this for initialization
    void Start ()
    {
        particleSystem = GetComponent<ParticleSystem>();
        mtParent = this.transform;
        // The target is fixed here, so moving the emitter later does not move the pull point.
        mv3Pos = mtParent.transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        int a = 0;
        int count = 0;

        count = particleSystem.GetParticles(gos);

        while (a < count)
        {
            float x = gos[a].position.x;
            float y = gos[a].position.y;
            float z = gos[a].position.z;

            // Each axis moves at most one unit per second.
            x = Mathf.MoveTowards(x, mv3Pos.x, Time.deltaTime);
            y = Mathf.MoveTowards(y, mv3Pos.y, Time.deltaTime);
            z = Mathf.MoveTowards(z, mv3Pos.z, Time.deltaTime);

            gos[a].position = new Vector3(x,y,z);

            a++;
        }

        particleSystem.SetParticles(gos,count);
    }
}
