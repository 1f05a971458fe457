/*
 * Moves the maze runner one grid step at a time from arrow input. Directions from ArrowKeyInput
 * are queued only while the runner is placed. Update takes one direction per frame and asks the
 * move-start callback whether that step is allowed. An allowed step slides the sprite for about
 * 1/15 second, snaps it to the next grid point, and then calls the move-end callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

public class MazeRunnerController : MonoBehaviour
{
    Transform itsTransform;
    Vector3 itsPosition = Vector3.zero;

    Queue<int> itsKeyQueue = new Queue<int>();

    SpriteRenderer itsRenderer;

    /// <summary>
    /// Direction 0 is +y, 1 is +x, 2 is -y and 3 is -x, the same order as MazeManager's index
    /// offsets +20, +1, -20, -1.
    /// </summary>
    readonly int[] itsOffsetX = { 0, 1, 0, -1 };
    readonly int[] itsOffsetY = { 1, 0, -1, 0 };

    int itsPosX;
    int itsPosY;
    int itsNextX;
    int itsNextY;

    bool itsActiveFlag;

    Func<int, int, int, bool> itsMoveStartSignal;
    Action itsMoveEndSignal;

    void Awake()
    {
        itsTransform = transform;
        itsPosition = itsTransform.localPosition;
        itsRenderer = GetComponent<SpriteRenderer>();
        GetComponent<ArrowKeyInput>().SetDelegate(KeyInput);
    }

    void Update()
    {
        if (0 < itsKeyQueue.Count)
        {
            int theDirection = itsKeyQueue.Dequeue();
            if (itsMoveStartSignal(itsPosX, itsPosY, theDirection))
            {
                StartCoroutine("MoveSequence", theDirection);
            }
        }
    }

    IEnumerator MoveSequence(int theDirection)
    {
        float theStartTime = Time.time;
        float theMoveRate = 0.0f;

        itsNextX = itsPosX + itsOffsetX[theDirection];
        itsNextY = itsPosY + itsOffsetY[theDirection];
        while (theMoveRate < 1.0f)
        {
            // Progress runs from 0 to 1 over 1/15 second; at 0.04 seconds it is 0.6, so the sprite
            // is 60% of the way to the next cell.
            theMoveRate = (Time.time - theStartTime) * 15;
            if (1.0f <= theMoveRate) { break; }
            itsPosition.x = itsPosX + itsOffsetX[theDirection] * theMoveRate;
            itsPosition.y = itsPosY + itsOffsetY[theDirection] * theMoveRate;
            itsTransform.localPosition = itsPosition;
            yield return null;
        }
        // The grid position changes only here at the end, so the loop above always interpolates
        // from the old cell, and the final position lands exactly on the grid.
        itsPosX = itsNextX;
        itsPosY = itsNextY;
        itsPosition.x = itsPosX;
        itsPosition.y = itsPosY;
        itsTransform.localPosition = itsPosition;

        itsMoveEndSignal();
    }

    public void PlaceRunner(int thePosX, int thePosY)
    {
        itsPosX = thePosX;
        itsPosY = thePosY;
        itsPosition.x = itsPosX;
        itsPosition.y = itsPosY;
        itsTransform.localPosition = itsPosition;

        itsActiveFlag = true;
        itsRenderer.enabled = true;
    }

    public void ReplaceRunner()
    {
        itsActiveFlag = false;
        itsRenderer.enabled = false;
    }

    void KeyInput(int theDirection)
    {
        if (itsActiveFlag)
        {
            itsKeyQueue.Enqueue(theDirection);
        }
    }

    public void SetDelegate(Func<int, int, int, bool> theMoveStartSignal, Action theMoveEndSignal)
    {
        itsMoveStartSignal = theMoveStartSignal;
        itsMoveEndSignal = theMoveEndSignal;
    }
}
