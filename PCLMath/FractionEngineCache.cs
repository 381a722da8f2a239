/*
 * Scans its own assembly once for types whose names start with Fraction and whose direct base is
 * PEntity. It creates one instance of each and stores that instance's GetWeight result, keyed by
 * TypeInfo. The single shared result is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PCLMath
{
    public sealed class FractionEngineCache
    {
        public Dictionary<TypeInfo, int> EntityWeight; 

        private FractionEngineCache()
        {
            EntityWeight = new Dictionary<TypeInfo, int>();

            // perform reflection to obtain all of the inheritant classes which has
            // names starting from Fraction
            var typeinfos = from t in this.GetType().GetTypeInfo().Assembly.DefinedTypes
                            where t.Name.StartsWith("Fraction") && t.BaseType == typeof(PEntity)
                            select t;

            foreach (var ti in typeinfos)
            {
                try
                {
                    // A type that has no public parameterless constructor, or whose constructor or
                    // GetWeight throws, is silently left out of EntityWeight.
                    var instance = (PEntity)(Activator.CreateInstance(ti.AsType()));

                    EntityWeight.Add(ti, instance.GetWeight());
                }
                catch
                {
                }
            }
        }

        public static FractionEngineCache Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Set by the static initializer, so the assembly scan runs once and every caller sees the
        /// same dictionary.
        /// </summary>
        private static readonly FractionEngineCache instance = new FractionEngineCache();
    }

}
