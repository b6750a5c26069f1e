/*
 * Lets the parent service call a child's public method by name, choosing the overload from the
 * runtime types of the arguments passed.
 */
using System;
using Microsoft.Web.Management.Server;

namespace Com.Lorverex.AppFabric.Extensions.Services
{
    abstract internal class ChildServiceBase : ModuleService
    {
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            Type[] methodParameterTypes = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                methodParameterTypes[i] = parameters[i].GetType();

            // look for the method on the derived type, not on this base class
            System.Reflection.MethodInfo method = GetType().GetMethod(methodName, methodParameterTypes);
            if (method == null) return null;
            return method.Invoke(this, parameters);
        }
    }
}
