/*
 * On Awake, instantiates the galaxy prefab at the LevelProperties galaxy index as a child of this
 * object; the index must be inside the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnGalaxy : MonoBehaviour
{
    public List<GameObject> galaxies;
    public GameObject spawned;
    // Use this for initialization
    void Awake()
    {
       spawned =  Instantiate(galaxies[LevelProperties.Instance.galaxy]) as GameObject;
       spawned.transform.parent = transform;
    }    
}
