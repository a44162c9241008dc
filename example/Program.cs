// Plays the Unity engine's part for the two scripts, through the stand-in in stubs/UnityEngine: makes the
// objects, adds the scripts, and for each camera distance given moves the camera and runs the clock.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    private static Renderer Model(string name)
    {
        Renderer renderer = new GameObject(name).AddComponent<Renderer>();
        renderer.bounds.size = new Vector3(0, 2, 0);
        return renderer;
    }

    public static void Main(string[] args)
    {
        Screen.height = 1000;
        Camera.main = new GameObject("Camera").AddComponent<Camera>();

        Renderer[] tree = { Model("TreeLOD0"), Model("TreeLOD1"), Model("TreeLOD1Branch"), Model("TreeLOD2") };
        tree[2].transform.SetParent(tree[1].transform);
        tree[0].gameObject.AddComponent<LOD_Control>();

        GameObject rock = new GameObject("Rock");
        MeshFilter filter = rock.AddComponent<MeshFilter>();
        filter.mesh = new Mesh { name = "Rock" };
        LODmeshes meshes = rock.AddComponent<LODmeshes>();
        meshes.lodMesh0 = new Mesh { name = "RockLOD0" };
        meshes.lodMesh1 = new Mesh { name = "RockLOD1" };
        meshes.lodMesh2 = new Mesh { name = "RockLOD2" };
        meshes.distanceLOD1 = 3;
        meshes.distanceLOD2 = 8;

        foreach (string arg in args)
        {
            float distance = float.Parse(arg, CultureInfo.InvariantCulture);
            Camera.main.transform.position = new Vector3(0, 0, distance);
            // Past the longest update interval, LODmeshes' 2 s, so each script checks at least once.
            MonoBehaviour.AdvanceClock(2.1f);
            string shown = string.Join(" ", tree.Where(r => r.enabled).Select(r => r.gameObject.name));
            Console.WriteLine($"distance {arg}: shown {shown}; Rock's mesh {filter.mesh.name}");
        }
    }
}
