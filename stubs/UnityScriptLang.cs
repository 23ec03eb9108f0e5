// Stand-in for the UnityScript.Lang runtime library (Unity's JavaScript runtime): its dynamic Array
// and the runtime helpers the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    /// <summary>
    /// A growable list of objects.
    /// </summary>
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } }

        public void Add(object value)
        {
            items.Add(value);
        }

        public void push(object value)
        {
            items.Add(value);
        }

        public void Push(object value)
        {
            items.Add(value);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public static implicit operator Array(System.Array source)
        {
            Array copy = new Array();
            foreach (object item in source) copy.Add(item);
            return copy;
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection)
        {
            return ((IEnumerable) collection).GetEnumerator();
        }

        /// <summary>
        /// Writes a changed value-type element back into the collection being enumerated. Every
        /// caller here enumerates reference types (XML nodes, animation states), whose changes need
        /// no writing back.
        /// </summary>
        public static void Update(IEnumerator enumerator, object newValue)
        {
        }
    }

    public static class UnityBuiltins
    {
        /// <summary>
        /// The whole-number part of the text, read with invariant culture.
        /// </summary>
        public static int parseInt(string value)
        {
            return (int) double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(string value)
        {
            return float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
