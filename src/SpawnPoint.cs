/*
 * Registers this object's transform at start. In the "home" scene it goes to controllHomeAI, in
 * other scenes to Controll_map or Controll_game. checkchar marks the character's position instead
 * of an enemy spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPoint : MonoBehaviour
{

    public bool checkchar;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "home") {
            if (!checkchar) {
                controllHomeAI.instance.spawnPointsx.Add(this.transform);
            }else {
                controllHomeAI.instance.positionChar = this.transform;
            }
        }else {
            if (!checkchar) {
                Controll_map.instance.spawnPointsx.Add(this.transform);
            }else {
                Controll_game.instance.positionChar = this.transform;
            }
        }
    }

    void Update()
    {
        
    }
}
