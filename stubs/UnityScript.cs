// A stand-in for the UnityScript and Boo runtimes that Unity shipped, written for this project:
// the pieces that GameMenu.cs, converted from UnityScript, calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
    public class Array : List<object> {
        public static explicit operator Array(System.Array items) {
            var list = new Array();
            foreach (var item in items) list.Add(item);
            return list;
        }
    }

    public static class UnityRuntimeServices {
        public static IEnumerator GetEnumerator(object list) => ((IEnumerable)list).GetEnumerator();

        // Writes a changed value-type element back; the elements here are objects, already changed in place.
        public static void Update(IEnumerator enumerator, object newValue) { }
    }
}

namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
    }
}
