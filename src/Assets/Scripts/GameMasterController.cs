/*
 * Runs the app's top-level phases: a fade-in opening that enables the buttons, a maze run started
 * from Submit or a start command, the goal signal coming back from MazeManager, and a fade-out
 * ending that quits. The phase field gates each entry point, so start works only from READY or
 * GOAL, and quit only from READY, RUN or GOAL. The start and quit buttons are disabled for the
 * length of a run and re-enabled by MazeGoal.
 */
using System.Collections;

using UnityEngine;

public class GameMasterController : MonoBehaviour
{
    [SerializeField]
    private SelfRaycast2D itsSelfRaycast;

    [SerializeField]
    private UiButtonSwitcher itsQuitButton;

    [SerializeField]
    private UiButtonSwitcher itsHelpButton;

    [SerializeField]
    private UiButtonSwitcher itsStartButton;

    [SerializeField]
    private UiButtonSwitcher itsAudioButton;

    [SerializeField]
    private UiButtonSwitcher itsWinSizeButton;

    MazeManager itsMazeManager;

    enum enumGamePhase { INIT, OPENING, READY, RUN, GOAL, ENDING, QUIT }
    enumGamePhase itsPhase;

    void Awake()
    {
        itsMazeManager = GetComponent<MazeManager>();
        // MazeManager calls MazeGoal when the runner reaches the goal or the player gives up,
        // which puts this controller back in GOAL.
        itsMazeManager.SetDelegate(MazeGoal);

        itsPhase = enumGamePhase.OPENING;
        // The opening waits for GlobalFader's start callback, then fades in over 0.5 seconds
        // before input is enabled.
        GlobalFader.SetStartDelegate(() =>
        {
            GlobalFader.FadeIn( 0.5f, () => { StartCoroutine(OpeningSequence()); } );
        } );
    }

    IEnumerator OpeningSequence()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<MouseClickDispatcher>().SetActive(true);
        itsQuitButton.SetInteractable(true);
        itsHelpButton.SetInteractable(true);
        itsStartButton.SetInteractable(true);
        itsAudioButton.SetInteractable(true);
        itsWinSizeButton.SetInteractable(true);

        itsPhase = enumGamePhase.READY;
    }

    void Update()
    {
        // While the "void" button is held, Submit is ignored for that frame.
        if (Input.GetButton("void")) { return; }
        if (Input.GetButtonDown("Submit"))
        {
            if (itsPhase == enumGamePhase.GOAL || itsPhase == enumGamePhase.READY)
            {
                if (itsSelfRaycast.Test())
                {
                    GameStart();
                }
            }
        }
    }

    public void CommandStart()
    {
        if (itsPhase == enumGamePhase.GOAL || itsPhase == enumGamePhase.READY)
        {
            GameStart();
        }
    }

    void GameStart()
    {
        itsPhase = enumGamePhase.RUN;
        itsQuitButton.SetInteractable(false);
        itsStartButton.SetInteractable(false);
        itsMazeManager.StartMaze();
    }

    void MazeGoal()
    {
        itsPhase = enumGamePhase.GOAL;
        itsQuitButton.SetInteractable(true);
        itsStartButton.SetInteractable(true);
    }

    public void CommandQuit()
    {
        if (itsPhase == enumGamePhase.GOAL || itsPhase == enumGamePhase.RUN || itsPhase == enumGamePhase.READY)
        {
            // Setting ENDING first blocks any further start or quit command while the ending
            // coroutines run.
            itsPhase = enumGamePhase.ENDING;
            GetComponent<MouseClickDispatcher>().SetActive(false);
            StartCoroutine(EndingSequence());
        }
    }

    IEnumerator EndingSequence()
    {
        yield return null;
        itsQuitButton.SetInteractable(false);
        itsHelpButton.SetInteractable(false);
        itsStartButton.SetInteractable(false);
        itsAudioButton.SetInteractable(false);
        itsWinSizeButton.SetInteractable(false);
        yield return new WaitForSeconds(0.1f);
        GlobalFader.FadeOut( 0.5f, ()=> { StartCoroutine(QuitSequence()); });
    }

    IEnumerator QuitSequence()
    {
        yield return new WaitForSeconds(0.2f);
        // Application.Quit does nothing in the editor, so there the quit is only logged.
        if (Application.isEditor)
        {
            print("QUIT");
        }
        else
        {
            Application.Quit();
        }
    }
}
