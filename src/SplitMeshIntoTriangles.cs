/*
 * Shatters this object into separate falling triangles when it is enabled or clicked. SplitMesh
 * copies one triangle out of each group of five in every submesh into its own GameObject. Each new
 * object gets a collider, a rigidbody and an explosion push, and is destroyed after a random
 * delay. The original renderer is hidden and the original object is destroyed 0.8 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplitMeshIntoTriangles : MonoBehaviour
{
    public SplitMeshIntoTriangles()
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }
    
    /// <summary>
    /// Splitting starts as soon as the object becomes active.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(SplitMesh());
    }

    IEnumerator SplitMesh()
    {
        // The mesh needs a normal and a UV for every vertex, otherwise the index lookups below
        // throw.
        MeshFilter MF = GetComponent<MeshFilter>();
        MeshRenderer MR = GetComponent<MeshRenderer>();
        Mesh M = MF.mesh;
        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;

        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            int[] indices = M.GetTriangles(submesh);
            // A step of 15 indices takes indices i, i+1 and i+2, so only the first triangle of
            // every five becomes a piece.
            for (int i = 0; i < indices.Length; i += 15)
            {
                Vector3[] Newverts = new Vector3[3];
                Vector3[] NewNormals = new Vector3[3];
                Vector2[] Newuvs = new Vector2[3];

                for (int n = 0; n < 3; n++)
                {
                    int index = indices[i + n];
                    Newverts[n] = verts[index];
                    Newuvs[n] = uvs[index];
                    NewNormals[n] = normals[index];
                }
                Mesh mesh = new Mesh();
                mesh.vertices = Newverts;
                mesh.normals = NewNormals;
                mesh.uv = Newuvs;
                // Listing the triangle in both windings makes the piece visible from either side.
                mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                // i/3 is the triangle's index within the submesh, so i = 30 gives "Triangle 10".
                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.transform.position = transform.position;
                GO.transform.eulerAngles = new Vector3(-90, 0, 0);
                GO.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh;
                GO.AddComponent<BoxCollider>();
                GO.AddComponent<Rigidbody>().AddExplosionForce(10, transform.position, 30);

                // Each piece lives between 1 and 2.5 seconds.
                Destroy(GO, 1 + Random.Range(0.0f, 1.5f));
            }
        }
        // Hiding the renderer makes the click handler skip a second split during the 0.8 second
        // wait.
        MR.enabled = false;
        yield return new WaitForSeconds(0.8f);
        Destroy(this.gameObject);
    }

    void OnMouseDown()
    {
        // A hidden original has already been split.
        if (GetComponent<MeshRenderer>().enabled)
            StartCoroutine(SplitMesh());
    }
}
