// Stand-in for Unity's Java bridge (AndroidJavaObject/AndroidJavaClass): there is no Android here, each call is logged.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("AndroidJavaObject " + className + "(" + string.Join(", ", args) + ")");
        }

        // The billing call answers as the Java side does when nothing is paid: Fail("") to the SDK object, next frame.
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
            if (methodName == "StartActivity0")
                Engine.Later(() =>
                {
                    GameObject sdk = GameObject.Find("Default SharedCTCCSDK");
                    if (sdk != null) sdk.SendMessage("Fail", "", SendMessageOptions.DontRequireReceiver);
                });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
