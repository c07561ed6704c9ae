/*
 * Extension methods that return the existing component of type T, adding one only when none is
 * found, so repeated calls never stack duplicate components.
 */
using UnityEngine;

namespace Talnovo.ExtensionMethods {
    public static class GetOrAddComponentExtension
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component {
            T component = gameObject.GetComponent<T>();

            if (component == null) {
                component = gameObject.AddComponent<T>();
            }
            
            return component;
        }
        
        /// <summary>
        /// The Component overload looks on, and adds to, that component's own GameObject.
        /// </summary>
        public static T GetOrAddComponent<T>(this Component component) where T : Component {
            T comp = component.GetComponent<T>();

            if (comp == null) {
                comp = component.gameObject.AddComponent<T>();
            }
            
            return comp;
        }
    }
}
