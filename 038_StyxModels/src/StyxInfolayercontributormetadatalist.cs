/*
 * Names one info-layer contributor by type and name and points to its
 * StyxInfolayercontribProperties.
 */
using System;

namespace StyxModels
{
    public class StyxInfolayercontributormetadatalist
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public StyxInfolayercontribProperties Properties { get; set; }
    }
}
