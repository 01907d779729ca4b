/*
 * Resets marked data when this component is disabled. OnEnable records every active MonoBehaviour
 * in the scene. OnDisable passes that list to SetDataDefault, which uses reflection to find fields
 * marked KeepValueOnTest and calls SetDefault on each one holding a Variable or a Container.
 */
using System;
using System.Reflection;
using UnityEngine;

public class DataProtector : MonoBehaviour
{
    object[] monoBehaviours;
    object[] scriptables;

    private void OnEnable()
    {
        // The list is taken once, on enable, so components created later are not reset on disable.
        monoBehaviours = FindObjectsOfType<MonoBehaviour>();
    }

    private void OnDisable()
    {
        SetDataDefault(monoBehaviours);
    }

    private void SetDataDefault(object[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            Type type = data[i].GetType();
            // Static fields are included and are read through the same instance. Private fields
            // declared in base classes are not returned by GetFields on the derived type, so those
            // cannot be reset.
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
                                                BindingFlags.Static | BindingFlags.FlattenHierarchy);

            foreach (var field in fields)
            {
                // The true argument also matches the attribute when it is inherited from an
                // overridden member.
                var attributes = field.GetCustomAttributes(typeof(KeepValueOnTest), true);

                if (attributes.Length > 0)
                {
                    for (int j = 0; j < attributes.Length; j++)
                    {
                        Variable variable = field.GetValue(data[i]) as Variable;
                        if (variable != null)
                        {
                            variable.SetDefault();
                        }

                        Container container = field.GetValue(data[i]) as Container;
                        if (container != null)
                        {
                            container.SetDefault();
                        }
                    }
                }
            }
        }
    }
}
