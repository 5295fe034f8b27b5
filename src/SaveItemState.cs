/*
 * Serializable records for the object save file: each entry holds the scene, object name,
 * position, Euler rotation and played flag, and the database wraps a list of them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SaveItemState
{
    public string sceneName;
    public string itemName;
    public float Xposition;
    public float Yposition;
    public float Zposition;
    public float Xrotation;
    public float Yrotation;
    public float Zrotation;
    public bool animationPlayed;
}

[Serializable]
public class SaveItemDatabase
{
    [XmlArray("SaveItemsData")]
    public List<SaveItemState> databaseList = new List<SaveItemState>();
}
