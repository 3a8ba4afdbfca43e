/*
 * Finds types by scanning every loaded assembly through reflection, using an assembly list read
 * once and cached. The single-result lookups return null when nothing matches. The interface
 * lookup collects every non-interface, non-generic type assignable to the given type.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

public static class AssemblyTypeResolver
{
    private static Assembly[] s_Assemblies;

    public static Assembly[] Assemblies
    {
        get
        {
            // The list is filled on first access only, so assemblies loaded after that are never
            // searched.
            return s_Assemblies ?? (s_Assemblies = AppDomain.CurrentDomain.GetAssemblies());
        }
    }

    public static Type ResolveClassByNameEnding(string endsWith)
    {
        bool stop = false;

        Type returnValue = null;

        for (int i = 0; i < Assemblies.Length && !stop; i++)
        {
            var types = Assemblies[i].GetTypes();

            for (int j = 0; j < types.Length && !stop; j++)
            {
                // Matches on the simple name without namespace, so "Manager" matches any type
                // whose name ends that way.
                if (types[j].Name.EndsWith(endsWith))
                {
                    returnValue = types[j];
                    stop = true;
                }
            }
        }

        return returnValue;
    }

    public static List<Type> ResolveClassesByInterfaceType(Type interfaceType)
    {
        List<Type> returnValues = new List<Type>();

        for (int a = 0, n = Assemblies.Length; a < n; a++)
        {
            for (int j = 0, x = Assemblies[a].GetTypes().Length; j < x; j++)
            {
                // IsAssignableFrom also accepts the interface itself and abstract classes. The
                // other two checks drop interfaces and generic types, but abstract classes remain.
                if (interfaceType.IsAssignableFrom(Assemblies[a].GetTypes()[j]) &&
                    !Assemblies[a].GetTypes()[j].IsGenericType &&
                    !Assemblies[a].GetTypes()[j].IsInterface)
                {
                    returnValues.Add(Assemblies[a].GetTypes()[j]);
                }
            }
        }

        return returnValues;
    }

    public static Type ResolveClassByName(Func<string, bool> typeSelector)
    {
        bool stop = false;

        Type returnValue = null;

        foreach (var asm in Assemblies)
        {
            if (stop)
                break;

            // The inner loop runs to the end of the assembly, so the type returned is the last
            // match in the first assembly that has any match.
            foreach (var type in asm.GetTypes())
            {
                if (typeSelector(type.Name))
                {
                    returnValue = type;
                    stop = true;
                }
            }
        }

        return returnValue;
    }

    public static Type ResolveClassByType(Func<Type, bool> typeSelector)
    {
        bool stop = false;

        Type returnValue = null;

        foreach (var asm in Assemblies)
        {
            if (stop)
                break;

            // Same scan as above: the result is the last matching type in the first assembly
            // containing a match.
            foreach (var type in asm.GetTypes())
            {
                if (typeSelector(type))
                {
                    returnValue = type;
                    stop = true;
                }
            }
        }

        return returnValue;
    }
}
