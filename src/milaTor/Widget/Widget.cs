using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// A UI screen piece; live widgets are listed in widgets.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        public static readonly List<Widget> widgets = new List<Widget>();

        protected virtual void Awake()
        {
            widgets.Add(this);
        }

        protected void DestroyWidget()
        {
            widgets.Remove(this);
        }
    }
}
