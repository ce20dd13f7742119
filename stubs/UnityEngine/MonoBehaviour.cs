// Stand-in for Unity's MonoBehaviour: life messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object r = Messages.Invoke(this, methodName, value, value != null);
            if (r is IEnumerator e) return StartCoroutine(e, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(c);
            c.Run();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (c.owner == this && c.routine == routine) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (c.owner == this && c.method == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (c.owner == this) c.Stop();
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
