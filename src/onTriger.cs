using UnityEngine;

/// <summary>
/// Road trigger of a level: starts the scripted traffic when the player's car enters it, and keeps
/// the build index of its level for the level handlers' restart.
/// </summary>
public class onTriger : MonoBehaviour
{
    public static int SceneNumber;
    /// <summary>
    /// The traffic objects this trigger starts; each carries a Drive.
    /// </summary>
    public GameObject[] movingObjects;

    void Start()
    {
        SceneNumber = Application.loadedLevel;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            for (int i = 0; i < movingObjects.Length; i++)
            {
                movingObjects[i].GetComponent<Drive>().hit = true;
            }
        }
    }
}
