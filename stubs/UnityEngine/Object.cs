// A stand-in for the Unity engine, which can't run here: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and [SerializeField], with the members that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        /// <summary>
        /// Each component keeps its own copy of the name set when it is added, so renaming a
        /// GameObject later doesn't rename its components, unlike Unity.
        /// </summary>
        public string name;
        internal bool isDestroyed;

        public static implicit operator bool(Object theObject)
        {
            return theObject != null && !theObject.isDestroyed;
        }

        // 자식과 함께 복제: 컴포넌트는 새로 만들고, 직렬화되는 필드(public, [SerializeField])만 복사
        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            Dictionary<Object, Object> theMap = new Dictionary<Object, Object>();
            GameObject theClone = CloneTree(theOriginal, theMap);

            foreach (KeyValuePair<Object, Object> thePair in theMap)
            {
                for (Type theType = thePair.Key.GetType(); theType != typeof(Object); theType = theType.BaseType)
                {
                    foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (theField.IsPublic || theField.IsDefined(typeof(SerializeField)))
                        {
                            // Arrays are copied element by element, but other references such as
                            // Lists or plain class instances are shared with the clone, where
                            // Unity deep-copies serialized lists and classes.
                            theField.SetValue(thePair.Value, CloneValue(theField.GetValue(thePair.Key), theMap));
                        }
                    }
                }
            }
            theClone.name = theOriginal.name + "(Clone)";
            theClone.transform.parent = theParent;
            EngineLoop.Wake();
            return theClone;
        }

        static GameObject CloneTree(GameObject theOriginal, Dictionary<Object, Object> theMap)
        {
            GameObject theClone = new GameObject(theOriginal.name);
            theClone.itsActive = theOriginal.itsActive;
            theMap[theOriginal.transform] = theClone.transform;
            foreach (Component theComponent in theOriginal.itsComponents)
            {
                if (!(theComponent is Transform))
                {
                    theMap[theComponent] = theClone.Add(theComponent.GetType());
                }
            }
            foreach (Transform theChild in theOriginal.transform.itsChildren)
            {
                CloneTree(theChild.gameObject, theMap).transform.parent = theClone.transform;
            }
            return theClone;
        }

        static object CloneValue(object theValue, Dictionary<Object, Object> theMap)
        {
            if (theValue is Array theArray)
            {
                Array theCopy = (Array)theArray.Clone();
                for (int i = 0; i < theCopy.Length; i++)
                {
                    theCopy.SetValue(CloneValue(theCopy.GetValue(i), theMap), i);
                }
                return theCopy;
            }
            if (theValue is Object theObject && theMap.ContainsKey(theObject))
            {
                return theMap[theObject];
            }
            return theValue;
        }

        /// <summary>
        /// Destruction takes effect at once, where Unity waits for the end of the frame, and a
        /// destroyed GameObject's components and children still test true here.
        /// </summary>
        public static void Destroy(Object theObject)
        {
            theObject.isDestroyed = true;
            if (theObject is Component theComponent)
            {
                theComponent.gameObject.itsComponents.Remove(theComponent);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();
        internal bool itsActive = true;

        public Transform transform { get; }

        public GameObject(string theName)
        {
            name = theName;
            transform = (Transform)Add(typeof(Transform));
            EngineLoop.Register(this);
        }

        public bool activeSelf { get { return itsActive; } }

        public bool activeInHierarchy
        {
            get { return itsActive && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool theValue)
        {
            itsActive = theValue;
            EngineLoop.Wake();
        }

        public T GetComponent<T>()
        {
            foreach (Component theComponent in itsComponents)
            {
                if (theComponent is T theFound)
                {
                    return theFound;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool theIncludeInactive)
        {
            List<T> theList = new List<T>();
            if (theIncludeInactive || activeInHierarchy)
            {
                foreach (Component theComponent in itsComponents)
                {
                    if (theComponent is T theFound)
                    {
                        theList.Add(theFound);
                    }
                }
                foreach (Transform theChild in transform.itsChildren)
                {
                    theList.AddRange(theChild.gameObject.GetComponentsInChildren<T>(theIncludeInactive));
                }
            }
            return theList.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            T theComponent = (T)Add(typeof(T));
            EngineLoop.Wake();
            return theComponent;
        }

        internal Component Add(Type theType)
        {
            Component theComponent = (Component)Activator.CreateInstance(theType);
            theComponent.gameObject = this;
            theComponent.name = name;
            itsComponents.Add(theComponent);
            return theComponent;
        }
    }

    public class Component : Object
    {
        internal bool isAwoken;
        internal bool isStarted;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator theRoutine)
        {
            EngineLoop.StartCoroutine(this, theRoutine);
        }

        public void StartCoroutine(string theMethodName)
        {
            StartCoroutine(theMethodName, null);
        }

        public void StartCoroutine(string theMethodName, object theValue)
        {
            MethodInfo theMethod = GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] theArguments = theMethod.GetParameters().Length == 0 ? null : new object[] { theValue };
            StartCoroutine((IEnumerator)theMethod.Invoke(this, theArguments));
        }

        public static void print(object theMessage)
        {
            Console.Error.WriteLine(theMessage);
        }
    }

    public class Transform : Component
    {
        private Transform itsParent;
        internal readonly List<Transform> itsChildren = new List<Transform>();

        public Vector3 localPosition;

        /// <summary>
        /// Sums local positions only, ignoring rotation and scale, and has no setter, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return itsParent == null ? localPosition : itsParent.position + localPosition; }
        }

        public Transform parent
        {
            get { return itsParent; }
            // Keeps localPosition, so the world position moves, whereas Unity's parent setter
            // keeps the world position.
            set
            {
                if (itsParent != null)
                {
                    itsParent.itsChildren.Remove(this);
                }
                itsParent = value;
                if (value != null)
                {
                    value.itsChildren.Add(this);
                }
            }
        }

        public int childCount { get { return itsChildren.Count; } }

        public Transform GetChild(int theIndex)
        {
            return itsChildren[theIndex];
        }

        // 직계 자식 중에서 이름으로 찾기 (비활성 포함)
        public Transform Find(string theName)
        {
            return itsChildren.Find(theChild => theChild.gameObject.name == theName);
        }
    }
}
