/*
 * Forwards presses of the Up, Right, Down and Left input buttons to a callback as enumDir values
 * cast to int, but only after SetDelegate has stored the callback.
 */
using System;
using UnityEngine;


public class ArrowKeyInput : MonoBehaviour
{ 
    private bool itsActiveFlag = false;
    private Action<int> itsArrowKeySignal;
    //방향키 정보전달부
    void Update()
    {
        // Holding the "void" button blocks every direction; several buttons pressed in one frame
        // give several calls, in Up, Right, Down, Left order.
        if (itsActiveFlag == true && Input.GetButton("void")==false)
        {
            if (Input.GetButtonDown("Up"))
            {
                itsArrowKeySignal((int)enumDir.UP);
            }
            if (Input.GetButtonDown("Right"))
            {
                itsArrowKeySignal((int)enumDir.RIGHT);
            }
            if (Input.GetButtonDown("Down"))
            {
                itsArrowKeySignal((int)enumDir.DOWN);
            }
            if (Input.GetButtonDown("Left"))
            {
                itsArrowKeySignal((int)enumDir.LEFT);
            }
        }
    }

    public void SetDelegate(Action<int> theArrowKeySignal)
    {
        itsArrowKeySignal = theArrowKeySignal;
        itsActiveFlag = true;
    }
}
