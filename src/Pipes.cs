/*
 * Returns one prefab chosen at random from its list, excluding the list's size as an index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pipes : MonoBehaviour
{
    [SerializeField] List<GameObject> Canerias;
    int random;
    public GameObject GenerateElement(){

        random = Random.Range(0, Canerias.Count);
        return Canerias[random];
    }
   

}
