// A stand-in for the Unity engine, which can't run here: the life cycle (Awake, Start, Update,
// coroutines), the frame loop that a host loads and steps, Time, Input and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour itsOwner;
            public IEnumerator itsBody;
            public int itsFrame;
            public float itsTime;
        }

        static readonly List<GameObject> itsObjects = new List<GameObject>();
        static readonly List<Routine> itsRoutines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();
        static bool isLoaded;
        static int itsFrame;

        public static bool isRunning { get; internal set; }

        // 새 장면을 위해 모두 비움
        public static void Reset()
        {
            itsObjects.Clear();
            itsRoutines.Clear();
            isLoaded = false;
            itsFrame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
        }

        // 장면 로드: 활성 오브젝트의 Awake를 만들어진 순서대로
        public static void Load()
        {
            isLoaded = true;
            isRunning = true;
            Wake();
        }

        /// <summary>
        /// Only Awake, Start and Update are ever sent, unlike Unity, which also sends messages such
        /// as OnEnable, OnDisable, LateUpdate and OnDestroy.
        /// </summary>
        public static void Step(float theDeltaTime)
        {
            itsFrame++;
            Time.deltaTime = theDeltaTime;
            Time.time += theDeltaTime;

            foreach (MonoBehaviour theBehaviour in Live<MonoBehaviour>())
            {
                if (!theBehaviour.isStarted && IsLive(theBehaviour))
                {
                    theBehaviour.isStarted = true;
                    Call(theBehaviour, "Start");
                }
            }
            foreach (MonoBehaviour theBehaviour in Live<MonoBehaviour>())
            {
                if (theBehaviour.isStarted && IsLive(theBehaviour))
                {
                    Call(theBehaviour, "Update");
                }
            }
            foreach (Routine theRoutine in itsRoutines.ToArray())
            {
                if (!theRoutine.itsOwner || !theRoutine.itsOwner.gameObject.activeInHierarchy)
                {
                    itsRoutines.Remove(theRoutine);
                }
                else if (theRoutine.itsFrame <= itsFrame && theRoutine.itsTime <= Time.time && !Advance(theRoutine))
                {
                    itsRoutines.Remove(theRoutine);
                }
            }
            Input.EndFrame();
        }

        // 활성 오브젝트의 켜진 컴포넌트
        public static List<T> Live<T>() where T : Component
        {
            List<T> theList = new List<T>();
            foreach (GameObject theObject in itsObjects)
            {
                if (theObject.activeInHierarchy)
                {
                    foreach (Component theComponent in theObject.itsComponents)
                    {
                        if (theComponent is T theFound && IsLive(theComponent))
                        {
                            theList.Add(theFound);
                        }
                    }
                }
            }
            return theList;
        }

        static bool IsLive(Component theComponent)
        {
            return theComponent && theComponent.gameObject.activeInHierarchy &&
                   !(theComponent is Behaviour theBehaviour && !theBehaviour.enabled);
        }

        internal static void Register(GameObject theObject)
        {
            itsObjects.Add(theObject);
        }

        internal static void Wake()
        {
            if (!isLoaded)
            {
                return;
            }
            foreach (GameObject theObject in itsObjects.ToArray())
            {
                if (theObject.activeInHierarchy)
                {
                    foreach (Component theComponent in theObject.itsComponents.ToArray())
                    {
                        if (!theComponent.isAwoken)
                        {
                            theComponent.isAwoken = true;
                            Call(theComponent, "Awake");
                        }
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour theOwner, IEnumerator theBody)
        {
            Routine theRoutine = new Routine { itsOwner = theOwner, itsBody = theBody };
            if (Advance(theRoutine))
            {
                itsRoutines.Add(theRoutine);
            }
        }

        // 다음 yield까지 진행: null은 다음 프레임, WaitForSeconds는 그 시간이 지난 뒤
        static bool Advance(Routine theRoutine)
        {
            // An exception thrown inside a coroutine leaves Advance and so ends Step or
            // StartCoroutine, whereas Unity logs it and stops only that coroutine.
            if (!theRoutine.itsBody.MoveNext())
            {
                return false;
            }
            theRoutine.itsFrame = itsFrame + 1;
            theRoutine.itsTime = theRoutine.itsBody.Current is WaitForSeconds theWait ? Time.time + theWait.itsSeconds : 0;
            return true;
        }

        static void Call(Component theComponent, string theName)
        {
            Type theType = theComponent.GetType();
            if (!itsMethods.TryGetValue((theType, theName), out MethodInfo theMethod))
            {
                theMethod = theType.GetMethod(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                              null, Type.EmptyTypes, null);
                itsMethods[(theType, theName)] = theMethod;
            }
            // The original exception is rethrown to the caller and ends the step midway, unlike
            // Unity, which logs an exception from Awake, Start or Update and goes on with the
            // remaining scripts.
            try
            {
                theMethod?.Invoke(theComponent, null);
            }
            catch (TargetInvocationException theException)
            {
                ExceptionDispatchInfo.Capture(theException.InnerException).Throw();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float theSeconds)
        {
            itsSeconds = theSeconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // 호스트가 버튼을 누르고 뗌; Down은 누른 첫 프레임에만 참
    public static class Input
    {
        static readonly HashSet<string> itsHeld = new HashSet<string>();
        static readonly HashSet<string> itsDown = new HashSet<string>();

        public static Vector3 mousePosition;

        /// <summary>
        /// Any name counts as a button once the host presses it, whereas Unity throws for a name
        /// not set up as an input axis.
        /// </summary>
        public static bool GetButton(string theName) { return itsHeld.Contains(theName); }
        public static bool GetButtonDown(string theName) { return itsDown.Contains(theName); }
        public static bool GetMouseButton(int theButton) { return GetButton("mouse" + theButton); }
        public static bool GetMouseButtonDown(int theButton) { return GetButtonDown("mouse" + theButton); }

        public static void Press(string theName)
        {
            if (itsHeld.Add(theName))
            {
                itsDown.Add(theName);
            }
        }

        public static void Release(string theName)
        {
            itsHeld.Remove(theName);
        }

        internal static void EndFrame()
        {
            itsDown.Clear();
        }

        internal static void Reset()
        {
            itsHeld.Clear();
            itsDown.Clear();
        }
    }
}
