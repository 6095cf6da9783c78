using System;
using System.Collections.Generic;

namespace STSP.SimulationProcess.Software.Subsystem
{
    /// <summary>
    /// Hands out the instance registered under a key; null when none is.
    /// </summary>
    class InstanceReponsibilityChain<TKey>
    {
        private readonly Dictionary<TKey, object> instances = new Dictionary<TKey, object>();
        public void Register(TKey key, object instance)
        {
            instances[key] = instance;
        }
        public object SendInstanceRequest(TKey key)
        {
            return instances.TryGetValue(key, out var instance) ? instance : null;
        }
    }

    /// <summary>
    /// The program's parts, by type.
    /// </summary>
    class SoftwareInstanceReponsibilityChain : InstanceReponsibilityChain<Type>
    {
        public static SoftwareInstanceReponsibilityChain Instance { get; } = new SoftwareInstanceReponsibilityChain();
    }
}
