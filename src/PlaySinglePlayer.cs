/*
 * Loads the scene at build index 1 when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaySinglePlayer : MonoBehaviour {

  public void startSinglePlayer(){
    SceneManager.LoadScene(1);
  }


}
