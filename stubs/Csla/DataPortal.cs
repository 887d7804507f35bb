// Stand-in for the Csla business-object framework (Csla.DataPortal): the data portal, run in this
// process only. It creates the business object and calls the object's own DataPortal_Create,
// DataPortal_Fetch(criteria), DataPortal_Delete(criteria) (found by reflection, private ones
// included, the parameter type matched to the criteria), or DataPortal_Insert/Update/DeleteSelf
// and DataPortal_Execute, and passes their exceptions on unchanged.
//
// Transactions: [Transactional(TransactionalTypes.TransactionScope)] only marks a method; this
// portal does NOT open a transaction around it. Each stored procedure commits on its own, and the
// database server is never asked to begin, commit or roll back a transaction.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Csla
{
    public static class DataPortal
    {
        public static T Create<T>()
        {
            T obj = Server.PortalMethods.NewObject<T>();
            Server.PortalMethods.Call(obj, "DataPortal_Create", null, false, false);
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
                business.MarkNew();
            return obj;
        }

        public static T Fetch<T>()
        {
            return Fetch<T>(null, false);
        }

        public static T Fetch<T>(object criteria)
        {
            return Fetch<T>(criteria, true);
        }

        private static T Fetch<T>(object criteria, bool hasCriteria)
        {
            T obj = Server.PortalMethods.NewObject<T>();
            Server.PortalMethods.Call(obj, "DataPortal_Fetch", criteria, hasCriteria, true);
            Core.BusinessBase business = obj as Core.BusinessBase;
            if (business != null)
                business.MarkOld();
            return obj;
        }

        /// <summary>
        /// Deletes by criteria: the business type is the class that declares the criteria class.
        /// </summary>
        public static void Delete(object criteria)
        {
            Type type = criteria.GetType().DeclaringType;
            if (type == null)
                throw new NotSupportedException("The criteria class " + criteria.GetType().Name + " is not declared inside a business class");
            object obj = Server.PortalMethods.NewObject(type);
            Server.PortalMethods.Call(obj, "DataPortal_Delete", criteria, true, true);
        }

        public static T Execute<T>(T command) where T : CommandBase
        {
            Server.PortalMethods.Run(command.ExecuteOnPortal);
            return command;
        }

        internal static T Update<T>(T obj) where T : Core.BusinessBase
        {
            Server.PortalMethods.Run(obj.UpdateOnPortal);
            return obj;
        }
    }

    /// <summary>Marks a data portal method as run in a transaction of the given kind (none is opened here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransactionalAttribute : Attribute
    {
        public TransactionalAttribute(TransactionalTypes transactionType)
        {
        }
    }

    public enum TransactionalTypes
    {
        TransactionScope
    }

    /// <summary>Marks a data portal method that runs where it is called (every method does here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }

    /// <summary>Marks a field that n-level undo leaves alone.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NotUndoableAttribute : Attribute
    {
    }
}

namespace Csla.Server
{
    /// <summary>Finds and calls the data portal methods of a business object.</summary>
    internal static class PortalMethods
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> _found = new Dictionary<string, MethodInfo>();

        internal static T NewObject<T>()
        {
            return (T)NewObject(typeof(T));
        }

        internal static object NewObject(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Calls the object's method of that name: without parameters when there are no criteria,
        /// else the one whose parameter takes the criteria (the nearest type first), searching the
        /// object's class and then its base classes.
        /// </summary>
        internal static void Call(object obj, string name, object criteria, bool hasCriteria, bool required)
        {
            Type criteriaType = hasCriteria && criteria != null ? criteria.GetType() : null;
            MethodInfo method = Find(obj.GetType(), name, hasCriteria, criteriaType);
            if (method == null)
            {
                if (!required) return;
                throw new NotSupportedException(obj.GetType().Name + " has no " + name + "(" + (criteriaType == null ? "" : criteriaType.Name) + ")");
            }
            Run(() => method.Invoke(obj, hasCriteria ? new object[] { criteria } : null));
        }

        private static MethodInfo Find(Type type, string name, bool hasCriteria, Type criteriaType)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + hasCriteria + "|" + (criteriaType == null ? "" : criteriaType.AssemblyQualifiedName);
            lock (_found)
            {
                MethodInfo found;
                if (_found.TryGetValue(key, out found))
                    return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    int best = int.MaxValue;
                    foreach (MethodInfo m in t.GetMethods(InstanceMembers))
                    {
                        if (m.Name != name) continue;
                        ParameterInfo[] ps = m.GetParameters();
                        if (!hasCriteria)
                        {
                            if (ps.Length == 0) { found = m; break; }
                            continue;
                        }
                        if (ps.Length != 1) continue;
                        Type p = ps[0].ParameterType;
                        int distance = Distance(criteriaType, p);
                        if (distance < best)
                        {
                            best = distance;
                            found = m;
                        }
                    }
                }
                _found[key] = found;
                return found;
            }
        }

        /// <summary>How many steps up from the criteria type the parameter type is; MaxValue when it does not take it.</summary>
        private static int Distance(Type criteriaType, Type parameterType)
        {
            if (criteriaType == null)
                return parameterType.IsValueType ? int.MaxValue : 1000;
            int steps = 0;
            for (Type t = criteriaType; t != null; t = t.BaseType, steps++)
                if (t == parameterType) return steps;
            return parameterType.IsAssignableFrom(criteriaType) ? 1000 : int.MaxValue;
        }

        /// <summary>Runs a portal call, passing on the exception the business method threw.</summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
