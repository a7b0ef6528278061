using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms
{
    /// <summary>
    /// Registry for authentication algorithms providers
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Gets list of algorithm names. Values from this list are accepted by Get method
        /// </summary>
        public static String[] Names
        {
            get
            {
                // Returns a copy of the names; the order is not defined.
                lock (_Algorithms)
                    return new List<String>(_Algorithms.Keys).ToArray();
            }
        }

        /// <summary>
        /// Registers the specified authentication algorithm
        /// </summary>
        /// <param name="algorithm">The authentication algorithm provider to be registered</param>
        public static void Add(IAlgorithm algorithm)
        {
            // Dictionary.Add throws ArgumentException when the name is already registered; names
            // are compared case-sensitively.
            lock (_Algorithms)
                _Algorithms.Add(algorithm.Name, algorithm);
        }

        /// <summary>
        /// Gets authentication algorithm provider by specified algorithm name
        /// </summary>
        /// <param name="name">The algorithm name. Should be the value of attribute "Authentication" in connection string.</param>
        /// <returns>Reference to the registered authentication algorithm provider</returns>
        /// <exception cref="ArgumentException">The algorithm with specified name is not registered</exception>
        public static IAlgorithm Get(String name)
        {
            // A missing name becomes an ArgumentException with the resource message. A null name
            // throws ArgumentNullException, which is not caught here.
            try
            {
                lock (_Algorithms)
                    return _Algorithms[name];
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentException(Resource.UnknownAuthentificationType);
            }
        }

        /// <summary>
        /// Gets authentication algorithm provider by specified algorithm name
        /// </summary>
        /// <param name="name">The algorithm name. Should be the value of attribute "Authentication" in connection string.</param>
        /// <returns>Reference to the registered authentication algorithm provider or null if no such algorithm is registered</returns>
        public static IAlgorithm TryGet(String name)
        {
            // A null name throws ArgumentNullException from TryGetValue instead of returning null.
            IAlgorithm result;
            lock (_Algorithms)
                _Algorithms.TryGetValue(name, out result);
            return result;
        }

        static Registry()
        {
            // The six built-in algorithms are added once per AppDomain, before any lookup; adding
            // another with one of these names throws.
            Add(new JalmeZo());
            Add(new Windows());
            Add(new Ticket());
            Add(new JWT());
            Add(new MobileID());
            Add(new DigitalSignature());
        }

        /// <summary>
        /// The capacity of 6 matches the built-in algorithms and is only an initial size.
        /// </summary>
        private static Dictionary<String, IAlgorithm> _Algorithms = new Dictionary<String, IAlgorithm>(6);
    }
}
