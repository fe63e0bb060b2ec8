// Stand-in for Unity's UI components and the Android host app that
// the scripts reach through AndroidJavaObject: each Call is printed with its arguments.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        float fill;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
