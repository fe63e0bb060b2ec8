/*
 * After W is pressed, moves this object each frame ten percent of the remaining distance toward
 * the object named MuBiao.
 */
using UnityEngine;

public class MoveText : MonoBehaviour
{
    void Start()
    {

    }

    bool isToBig;

    void Update()
    {
       if( Input.GetKeyDown(KeyCode.W))
        {
            isToBig = true;
        }

       if(isToBig)
        {
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,
                GameObject.Find("MuBiao").gameObject.transform.position,0.1f);
        }
    }
}
