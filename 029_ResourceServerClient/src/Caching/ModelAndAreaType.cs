/*
 * Composite dictionary key made of a model type and an area type. Two instances are equal when
 * both types match, which lets GenericResourceCache find a cache again from a freshly built key.
 */
using System;

namespace ResourceServer.Client.Caching
{
    public class ModelAndAreaType
    {
        public ModelAndAreaType(Type modelType, Type areaType)
        {
            ModelType = modelType;
            AreaType = areaType;
        }

        public Type ModelType { get; set; }
        public Type AreaType { get; set; }

        public override bool Equals(object obj)
        {
            var modelAndAreaType = obj as ModelAndAreaType;
            if (modelAndAreaType == null)
            {
                return false;
            }
            return ModelType == modelAndAreaType.ModelType && AreaType == modelAndAreaType.AreaType;
        }

        /// <summary>
        /// Combines both types' hashes with 17 and 23, treating null as 0. With both types null the
        /// result is 17*23*23 = 8993.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + (ModelType == null ? 0 : ModelType.GetHashCode());
                hash = hash * 23 + (AreaType == null ? 0 : AreaType.GetHashCode());
                return hash;
            }
        }
    }
}
