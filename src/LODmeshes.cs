/*
 * Swaps the mesh on this object's MeshFilter among three meshes according to distance from the
 * main camera. Awake caches the filter and transform, then schedules CheckLOD to repeat every
 * updateInterval seconds after a random first delay, so many objects don't all check on the same
 * frame. CheckLOD compares the distance with distanceLOD1 and distanceLOD2 and assigns a mesh only
 * when the level changes.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Misc/LevelOfDetail")]
public enum LOD_LEVEL
{
    LOD0,
    LOD1,
    LOD2
}

[Serializable]
public class LODmeshes : MonoBehaviour
{
    public Mesh lodMesh0;
    public Mesh lodMesh1;
    public Mesh lodMesh2;
    public float distanceLOD1;
    public float distanceLOD2;
    public float updateInterval = 2;
    /// <summary>
    /// Starts at LOD2, so a first check beyond distanceLOD2 assigns nothing and the filter keeps
    /// its original mesh.
    /// </summary>
    private LOD_LEVEL currentLOD = LOD_LEVEL.LOD2;
    
    private MeshFilter meshFilter;
    private Transform thisTransform;
    
    public virtual void Awake()
    {
        this.meshFilter = this.GetComponent<MeshFilter>();
        this.thisTransform = this.transform;
        
        float firstDelay = UnityEngine.Random.Range(0, this.updateInterval);
        
        this.InvokeRepeating("CheckLOD", firstDelay, this.updateInterval);
    }
    
    public virtual void CheckLOD()
    {
        float distance = Vector3.Distance(this.thisTransform.position, Camera.main.transform.position); // расстояние между камерой и объектом
        // With distanceLOD1 = 10 and distanceLOD2 = 30, a distance of 15 picks lodMesh1, and later
        // checks at 15 change nothing.
        if (distance < this.distanceLOD1 && this.currentLOD != LOD_LEVEL.LOD0) // проверка не включен ли 0 лод + проверка расстояния до камеры
        {
            this.currentLOD = LOD_LEVEL.LOD0;
            this.meshFilter.mesh = this.lodMesh0;
        }
        else if (distance >= this.distanceLOD1 && distance < this.distanceLOD2 && this.currentLOD != LOD_LEVEL.LOD1) // включае лод+проверка расстояния до камеры
        {
            this.currentLOD = LOD_LEVEL.LOD1;
            this.meshFilter.mesh = this.lodMesh1;
        }
        else if (distance >= this.distanceLOD2 && this.currentLOD != LOD_LEVEL.LOD2) // включае лод+проверка расстояния до камеры и проверка включен ли уже этот лод
        {
            this.currentLOD = LOD_LEVEL.LOD2;
            this.meshFilter.mesh = this.lodMesh2;
        }
    }
}
