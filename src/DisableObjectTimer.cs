using UnityEngine;

public class DisableObjectTimer : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private float timer;
    #endregion

    // Update is called once per frame
    void Update ()
    {
        //Reduce the timer.
        timer -= Time.deltaTime;

        //If there is no time left, disable the game object.
        if (timer < 0)
        {
            // Removing the component stops the object from hiding itself again if it is
            // reactivated.
            gameObject.SetActive(false);

            //Destroy this component again, as we aren't planning on using it.
            Destroy(this);
        }
    }
}
