using UnityEngine;
using Xunit;

// One class, so that no two tests share the stand-in's static objects, camera and clock at once.
// GameObject.Find looks over every object made, so each test names its own objects.
public class LODTests
{
    private static Renderer Model(string name)
    {
        Renderer renderer = new GameObject(name).AddComponent<Renderer>();
        renderer.bounds.size = new Vector3(0, 2, 0);
        return renderer;
    }

    // Puts the camera at that distance and runs the clock past the longest update interval (2 s).
    private static void ViewFrom(float distance)
    {
        Camera.main.transform.position = new Vector3(0, 0, distance);
        MonoBehaviour.AdvanceClock(2.1f);
    }

    private static bool[] Shown(Renderer[] levels, Renderer child)
    {
        return new[] { levels[0].enabled, levels[1].enabled, levels[2].enabled, child.enabled };
    }

    public LODTests()
    {
        Screen.height = 1000;
        Camera.main = new GameObject("Camera").AddComponent<Camera>();
    }

    [Fact]
    public void LOD_ControlShowsOnlyTheLevelForTheCameraDistance()
    {
        Renderer[] levels = { Model("TreeLOD0"), Model("TreeLOD1"), Model("TreeLOD2") };
        Renderer child = Model("TreeBranch");
        child.transform.SetParent(levels[1].transform);
        levels[0].gameObject.AddComponent<LOD_Control>();
        Assert.Equal(new[] { false, false, false, false }, Shown(levels, child));

        // Height 2 on a screen 1000 high gives the ranges 1.68 and 5.6, so 5 is still LOD1.
        ViewFrom(1);
        Assert.Equal(new[] { true, false, false, false }, Shown(levels, child));
        ViewFrom(3);
        Assert.Equal(new[] { false, true, false, true }, Shown(levels, child));
        ViewFrom(5);
        Assert.Equal(new[] { false, true, false, true }, Shown(levels, child));
        ViewFrom(10);
        Assert.Equal(new[] { false, false, true, false }, Shown(levels, child));
    }

    [Fact]
    public void LOD_ControlFallsBackToThePreviousLevelWhenOneIsMissing()
    {
        Renderer near = Model("BushLOD0");
        Renderer middle = Model("BushLOD1");
        near.gameObject.AddComponent<LOD_Control>();

        ViewFrom(3);
        ViewFrom(10);
        Assert.False(near.enabled);
        Assert.True(middle.enabled);
    }

    [Fact]
    public void LODmeshesSwapsTheMeshAtEachDistanceBound()
    {
        GameObject rock = new GameObject("Rock");
        Mesh start = new Mesh { name = "Rock" };
        rock.AddComponent<MeshFilter>().mesh = start;
        LODmeshes lod = rock.AddComponent<LODmeshes>();
        lod.lodMesh0 = new Mesh { name = "RockLOD0" };
        lod.lodMesh1 = new Mesh { name = "RockLOD1" };
        lod.lodMesh2 = new Mesh { name = "RockLOD2" };
        lod.distanceLOD1 = 3;
        lod.distanceLOD2 = 8;
        MeshFilter filter = rock.GetComponent<MeshFilter>();

        // It starts at LOD2, so a first check far off keeps the mesh the filter started with.
        ViewFrom(20);
        Assert.Same(start, filter.mesh);
        ViewFrom(1);
        Assert.Same(lod.lodMesh0, filter.mesh);
        ViewFrom(3);
        Assert.Same(lod.lodMesh1, filter.mesh);
        ViewFrom(8);
        Assert.Same(lod.lodMesh2, filter.mesh);
    }
}
