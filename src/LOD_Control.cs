using System;
using UnityEngine;
using UnityScript.Lang;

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
        int loc1 = this.gameObject.name.Length;
        // The object's name must end in a four-character suffix and be at least four characters
        // long, or Substring throws.
        int loc2 = loc1 - 4;
        string loc3 = this.gameObject.name.Substring(0, loc2);
        
        //Запись LOD объектов и подмена размера видимости объекта в зависимости от его размера (для маленьких лоды бросают как говно)
        this.distanceRanges = new float[2];
        this.lodModels = new GameObject[3];
        // LOD0 must exist; LOD1 and LOD2 may be missing and fall back to the previous level below.
        this.lodModels[0] = GameObject.Find(loc3 + "LOD0");
        this.lodModels[1] = GameObject.Find(loc3 + "LOD1");
        this.lodModels[2] = GameObject.Find(loc3 + "LOD2");
        float loc4 = (float) ( 1.2);
        int loc5 = 4;
        this.distanceRanges[0] =  loc4;
        this.distanceRanges[1] =  loc5;
        // A random first delay spreads the checks of many objects across the interval instead of
        // all on one frame.
        float loc6 = UnityEngine.Random.Range( 0, this.updateInterval);
        
        this.InvokeRepeating("CheckLOD", loc6, this.updateInterval);
        for ( var loc7 = 0 ;  loc7 < this.lodModels.Length ; ++loc7 )
        {
            // A reused model is the same object as the level before, so ChangeLOD skips hiding it
            // when switching between them.
            if  (this.lodModels[loc7] == null && loc7 != 0)
            {
                this.lodModels[loc7] = this.lodModels[loc7 - 1]; // если меша нет то присваиваем такой же как и у прошлого лода 
            }

            if (this.lodModels[loc7].GetComponent<Renderer>() != null) // отключаем меш
            {
                this.lodModels[loc7].GetComponent<Renderer>().enabled = false;

                // The ranges are overwritten for every model and child, so the last renderer
                // handled sets them. With height 2 and a screen height of 1000, the factor is 2 /
                // 1000 * 700 = 1.4, giving ranges 1.68 and 5.6.
                float loc8 = this.lodModels[loc7].GetComponent<Renderer>().bounds.size[1]; // размер объекта
                float loc9 = loc8 / Screen.height * 700; // делим размер объекта на размер экрана и умножаем на 700 для получения коэфицента зума 

                this.distanceRanges[0] = loc4*loc9; // подмена дистанции видимости лода
                this.distanceRanges[1] = loc5*loc9; // для более целкой геометрии
            }

            if (this.lodModels[loc7].transform.childCount > 0) // проверяем есть ли дочренние объекты
            {
                // Every child must have a Renderer, or GetComponent returns null and this throws.
                foreach (object loc13 in this.lodModels[loc7].transform) // операции с дочерними объектами
                {
                    Transform loc10 = (Transform) loc13;
                    float loc11 = loc10.gameObject.GetComponent<Renderer>().bounds.size[1]; // размер объекта
                    float loc12 = loc11 / Screen.height * 700; // делим размер объекта на размер экрана и умножаем на 700 для получения коэфицента зума 
                    this.distanceRanges[0] = loc4*loc12; // подмена дистанции видимости лода
                    this.distanceRanges[1] = loc5*loc12; // для более целкой геометрии

                    loc10.gameObject.GetComponent<Renderer>().enabled = false;// отключаем меш
                }
            }
        }
    }
    
    
    public virtual void CheckLOD()
    {
        float loc1 = Vector3.Distance(Camera.main.transform.position, this.transform.position); // расстояние между камерой и объектом
        // The level is the index of the first range the distance is under; beyond both it becomes
        // 2. Ranges are expected in ascending order.
        int loc2 = -1;
        for ( var loc3 = 0; loc3 < this.distanceRanges.Length; ++loc3 ) 
        {
            if (loc1 < this.distanceRanges[loc3]) 
            {
                loc2 = loc3;
                break;
            }
        }
        
        if (loc2 == -1)
        {
            loc2 = this.distanceRanges.Length;   
        }
        
        if (this.current != loc2) 
        {
            this.ChangeLOD(loc2);    
        }
    }
    
    public virtual void ChangeLOD(object level)
    {
        if (this.lodModels[(int) (level)].GetComponent<Renderer>() != null) // включаем видимоть лода 
        {
            this.lodModels[(int) (level)].GetComponent<Renderer>().enabled = true;
        }
        if (this.lodModels[(int) (level)].transform.childCount > 0) // включаем видимость дочерних обьектов лода
        {
            foreach (object loc1 in this.lodModels[(int) (level)].transform)
            {
                Transform loc2 = (Transform) loc1;
                loc2.gameObject.GetComponent<Renderer>().enabled = true;
            }
        }
        
        // The old level is hidden only after the new one is shown, so no check leaves the object
        // with nothing visible.
        if (this.current >= 0 && this.lodModels[this.current] != this.lodModels[(int) (level)]) 
        {
            if (this.lodModels[this.current].GetComponent<Renderer>() != null) 
            {
                this.lodModels[this.current].GetComponent<Renderer>().enabled = false;
            }
            
            if (this.lodModels[this.current].transform.childCount > 0) // выключаем видимость дочерних объектов предыдущего лода
            {
                foreach (object loc3 in this.lodModels[this.current].transform)
                {
                    Transform loc4 = (Transform) loc3;
                    loc4.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        
        this.current = (int) (level);
    }
}
