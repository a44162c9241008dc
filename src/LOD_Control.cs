using System;
using UnityEngine;

[Serializable]
public class LOD_Control : MonoBehaviour
{
    private float[] distanceRanges;
    public GameObject[] lodModels;
    /// <summary>
    /// -2 means no level shown yet, so the first CheckLOD always calls ChangeLOD, and ChangeLOD
    /// then has nothing to hide.
    /// </summary>
    private int current = -2;
    private float updateInterval = 0.6f;
    
    public virtual void Awake() //метод запускаемый при создании объекта
    {
        //Получаем имя объекта от которого отралась скрипт
        // The object's name must end in a four-character suffix and be at least four characters
        // long, or Substring throws.
        string baseName = this.gameObject.name.Substring(0, this.gameObject.name.Length - 4);
        
        //Запись LOD объектов и подмена размера видимости объекта в зависимости от его размера (для маленьких лоды бросают как говно)
        this.distanceRanges = new float[2];
        this.lodModels = new GameObject[3];
        // LOD0 must exist; LOD1 and LOD2 may be missing and fall back to the previous level below.
        this.lodModels[0] = GameObject.Find(baseName + "LOD0");
        this.lodModels[1] = GameObject.Find(baseName + "LOD1");
        this.lodModels[2] = GameObject.Find(baseName + "LOD2");
        float baseDistanceLOD1 = 1.2f;
        float baseDistanceLOD2 = 4;
        this.distanceRanges[0] = baseDistanceLOD1;
        this.distanceRanges[1] = baseDistanceLOD2;
        // A random first delay spreads the checks of many objects across the interval instead of
        // all on one frame.
        float firstDelay = UnityEngine.Random.Range(0, this.updateInterval);
        
        this.InvokeRepeating("CheckLOD", firstDelay, this.updateInterval);
        for (int level = 0; level < this.lodModels.Length; ++level)
        {
            // A reused model is the same object as the level before, so ChangeLOD skips hiding it
            // when switching between them.
            if (this.lodModels[level] == null && level != 0)
            {
                this.lodModels[level] = this.lodModels[level - 1]; // если меша нет то присваиваем такой же как и у прошлого лода 
            }

            if (this.lodModels[level].GetComponent<Renderer>() != null) // отключаем меш
            {
                this.lodModels[level].GetComponent<Renderer>().enabled = false;

                // The ranges are overwritten for every model and child, so the last renderer
                // handled sets them. With height 2 and a screen height of 1000, the factor is 2 /
                // 1000 * 700 = 1.4, giving ranges 1.68 and 5.6.
                float height = this.lodModels[level].GetComponent<Renderer>().bounds.size.y; // размер объекта
                float zoomFactor = height / Screen.height * 700; // делим размер объекта на размер экрана и умножаем на 700 для получения коэфицента зума 

                this.distanceRanges[0] = baseDistanceLOD1 * zoomFactor; // подмена дистанции видимости лода
                this.distanceRanges[1] = baseDistanceLOD2 * zoomFactor; // для более целкой геометрии
            }

            if (this.lodModels[level].transform.childCount > 0) // проверяем есть ли дочренние объекты
            {
                // Every child must have a Renderer, or GetComponent returns null and this throws.
                foreach (Transform child in this.lodModels[level].transform) // операции с дочерними объектами
                {
                    float height = child.gameObject.GetComponent<Renderer>().bounds.size.y; // размер объекта
                    float zoomFactor = height / Screen.height * 700; // делим размер объекта на размер экрана и умножаем на 700 для получения коэфицента зума 
                    this.distanceRanges[0] = baseDistanceLOD1 * zoomFactor; // подмена дистанции видимости лода
                    this.distanceRanges[1] = baseDistanceLOD2 * zoomFactor; // для более целкой геометрии

                    child.gameObject.GetComponent<Renderer>().enabled = false;// отключаем меш
                }
            }
        }
    }
    
    
    public virtual void CheckLOD()
    {
        float distance = Vector3.Distance(Camera.main.transform.position, this.transform.position); // расстояние между камерой и объектом
        // The level is the index of the first range the distance is under; beyond both it becomes
        // 2. Ranges are expected in ascending order.
        int level = -1;
        for (int i = 0; i < this.distanceRanges.Length; ++i)
        {
            if (distance < this.distanceRanges[i])
            {
                level = i;
                break;
            }
        }
        
        if (level == -1)
        {
            level = this.distanceRanges.Length;
        }
        
        if (this.current != level)
        {
            this.ChangeLOD(level);
        }
    }
    
    public virtual void ChangeLOD(int level)
    {
        if (this.lodModels[level].GetComponent<Renderer>() != null) // включаем видимоть лода 
        {
            this.lodModels[level].GetComponent<Renderer>().enabled = true;
        }
        if (this.lodModels[level].transform.childCount > 0) // включаем видимость дочерних обьектов лода
        {
            foreach (Transform child in this.lodModels[level].transform)
            {
                child.gameObject.GetComponent<Renderer>().enabled = true;
            }
        }
        
        // The old level is hidden only after the new one is shown, so no check leaves the object
        // with nothing visible.
        if (this.current >= 0 && this.lodModels[this.current] != this.lodModels[level]) 
        {
            if (this.lodModels[this.current].GetComponent<Renderer>() != null) 
            {
                this.lodModels[this.current].GetComponent<Renderer>().enabled = false;
            }
            
            if (this.lodModels[this.current].transform.childCount > 0) // выключаем видимость дочерних объектов предыдущего лода
            {
                foreach (Transform child in this.lodModels[this.current].transform)
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        
        this.current = level;
    }
}
