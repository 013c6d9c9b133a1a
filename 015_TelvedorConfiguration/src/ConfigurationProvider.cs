using Telvedor.Common.DidRom.DescriptorTypes;
using Telvedor.ErrorHandling;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Serilog;

namespace Telvedor.Configuration
{
    /// <summary>  
    /// Provides a set of methods to retrieve configuration files based on hardware criteria.
    /// </summary>
    public class ConfigurationProvider
    {
        /// <summary>
        /// Gets the correct configuration for a given product/deviceType and criteria collection
        /// </summary>
        /// <param name="deviceType">Product/Component Type</param>   
        /// <param name="criteria">List of criteria</param>
        /// <returns>String with the content of a configurationFile</returns>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationException">Hardware description has valid criteria but higher criteria index than supported by the configuration file {deviceDescriptor}</exception>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationUndefinedException">No valid configuration found in {deviceDescriptor}</exception>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationException">Failed to deserialize criteria matrix in {deviceDescriptor}</exception>
        public static string GetConfiguration(string deviceType, List<CriterionDescriptor> criteria)
        {
            string configurationContainerFileName = Path.Combine(ConfigurationProvider.ConfigurationRoot, deviceType + "Config.json");
            string relevantCriteriaFileName = Path.Combine(ConfigurationProvider.ConfigurationRoot, deviceType + "RelevantCriteria.json");

            // When the relevance file exists, only the listed criteria are used, in the file's
            // order. This order decides how deep each criterion sits in the matrix, and the given
            // list's order no longer matters.
            if (File.Exists(relevantCriteriaFileName))
            {
                Log.Information($"Find {deviceType}RelevantCriteria.json file for component {deviceType}. Using specified criteria.");
                List<string> relevantCriterionNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(relevantCriteriaFileName));

                List<CriterionDescriptor> filteredCriteria = new List<CriterionDescriptor>();

                foreach (string criterion in relevantCriterionNames)
                {
                    // Names are matched case-insensitively. If several given criteria share a
                    // name, the first one wins. A name listed twice in the file adds the same
                    // criterion twice.
                    CriterionDescriptor srcCriterion = criteria.FirstOrDefault(crit => (crit.Name.ToUpperInvariant() == criterion.ToUpperInvariant()));
                    if (srcCriterion == null)
                    {
                        BravorioErrorHandler.GetInstance().RaiseError(
                            new BravorioRaisedError()
                            {
                                BravorioErrorCode = BravorioErrorCodes.ErrorInvalidConfiguration,
                                CustomDescription = $"Specified Criterion {{criterion}} defined in {{deviceType}}RelevantCriteria.json File for component {{deviceType}} not found in given Criteria",
                                DescriptionObjects = new object[] { criterion, deviceType, deviceType }
                            }
                        );

                        throw new InvalidConfigurationException($"Specified Criterion {criterion} defined in {deviceType}RelevantCriteria.json File for component {deviceType} not found in given Criteria");
                    }
                    filteredCriteria.Add(srcCriterion);
                }
                // Criteria not listed in the relevance file are dropped before the descriptor
                // string is built, so logs and errors show only the filtered set.
                criteria = filteredCriteria;
            }

            string deviceDescriptorString = $"devicetype: {deviceType}";
            foreach (CriterionDescriptor crit in criteria)
            {
                deviceDescriptorString = deviceDescriptorString + $" {crit.Name}:{crit.Value.ToString()}";
            }

            if (File.Exists(configurationContainerFileName))
            {
                string configurationCriteria = File.ReadAllText(configurationContainerFileName);

                int fileIndex = GetConfigurationFileIndex(criteria, deviceDescriptorString, configurationCriteria);

                // D3 pads to three digits, e.g. index 7 with device type X gives "X-007.json".
                // Indexes of 1000 and above just get longer names.
                string configurationFileCandidate = Path.Combine(ConfigurationProvider.ConfigurationRoot, deviceType + "-" + fileIndex.ToString("D3") + ".json"); //3-Digit Zero-Padding

                if (File.Exists(configurationFileCandidate))
                {
                    Log.Information($"found a valid configuration for {{deviceTypeString}} using {{configFileName}}", deviceDescriptorString, configurationFileCandidate);
                    return File.ReadAllText(configurationFileCandidate);
                }
                else
                {
                    BravorioErrorHandler.GetInstance().RaiseError(
                        new BravorioRaisedError()
                        {
                            BravorioErrorCode = BravorioErrorCodes.ErrorInvalidConfiguration,
                            CustomDescription = $"No configuration File found for {{deviceTypeString}} file {{configFileName}} does not exist",
                            DescriptionObjects = new object[] { deviceDescriptorString, configurationFileCandidate }
                        }
                    );

                    throw new InvalidConfigurationException("No configuration File found for " + deviceDescriptorString + " file " + configurationFileCandidate + " does not exist");
                }
            }

            // This is reached only when the matrix file is missing. Both other branches return or
            // throw first.
            BravorioErrorHandler.GetInstance().RaiseError(
                new BravorioRaisedError()
                {
                    BravorioErrorCode = BravorioErrorCodes.ErrorInvalidConfiguration,
                    CustomDescription = $"No configuration matrix file found for {{deviceTypeString}}",
                    DescriptionObjects = new object[] { deviceDescriptorString }
                }
                );

            throw new InvalidConfigurationException("No configuration matrix file found for " + deviceDescriptorString);
        }

        /// <summary>
        /// Given a set of criteria retrieves the corresponding configuration index from a configuration matrix
        /// </summary>
        /// <param name="criteria">List of criteria</param>
        /// <param name="deviceDescriptor">Descriptor of target device for which a configuration is retrieved</param>
        /// <param name="criteriaMatrix">The criteria matrix for configuration selection</param>
        /// <param name="raiseIfError">Determines if an eventual error is automatically risen or the exception is redirected to a higher level to individually rise the error.</param>
        /// <returns>Integer representing the index of the valid configuration for the given criteria</returns>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationException">Hardware description has valid criteria but higher criteria index than supported by the configuration file {deviceDescriptor}</exception>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationUndefinedException">No valid configuration found in {deviceDescriptor}</exception>
        /// <exception cref="Telvedor.Configuration.InvalidConfigurationException">Failed to deserialize criteria matrix from {DeviceDescriptorString}</exception>
        public static int GetConfigurationFileIndex(List<CriterionDescriptor> criteria, string deviceDescriptor, string criteriaMatrix, bool raiseIfError = true)
        {
            // -1 marks "no index found yet". With an empty criteria list the loop never runs, so
            // the method ends in InvalidConfigurationUndefinedException.
            int configurationFileIndex = -1;

            try
            {
                // Every criterion but the last selects a nested JSON string from the current
                // level. The last one selects the integer file index. The criteria order must
                // match the nesting order of the matrix.
                for (int criterionIndex = 0; criterionIndex < criteria.Count; criterionIndex++)
                {
                    if (criterionIndex == criteria.Count - 1)
                    {
                        // A negative value passes the upper bound check and fails on indexing.
                        // That failure is caught below and reported as a deserialize failure.
                        int actualCriterionValue = criteria[criterionIndex].Value; // Last criterion value
                        // This level must be a JSON array of integers. A level that is still
                        // nested fails here and ends up in the generic catch.
                        List<int> finalCriteriaMatrix = JsonConvert.DeserializeObject<List<int>>(criteriaMatrix);
                        if (actualCriterionValue > finalCriteriaMatrix.Count - 1)
                        {
                            throw new InvalidConfigurationException($"Hardware description has valid criteria but higher criteria index than supported by the configuration file {deviceDescriptor}");
                        }

                        // Example: matrix [3,7], last value 1 → file index 7.
                        configurationFileIndex = finalCriteriaMatrix[actualCriterionValue]; //on the last criterion get the actual configurationfile index using the criteria index as criteria matrix index
                    }
                    else
                    {
                        int actualCriterionValue = criteria[criterionIndex].Value;

                        // Each element is itself a JSON array serialized as a string. Example:
                        // ["[1,2]","[4,5]"] with value 1 gives "[4,5]" for the next criterion.
                        List<string> middleCriteriaMatrix = JsonConvert.DeserializeObject<List<string>>(criteriaMatrix); //array position = criteria index
                        if (actualCriterionValue > middleCriteriaMatrix.Count - 1)
                        {
                            throw new InvalidConfigurationException($"Hardware description has valid criteria but higher criteria index than supported by the configuration file (curteria number: {criterionIndex}) {deviceDescriptor}");
                        }

                        // This replaces the parameter, so the matrix text shrinks one nesting
                        // level per criterion.
                        criteriaMatrix = middleCriteriaMatrix[criteria[criterionIndex].Value]; //otherwise just get it from the cotnent of criteria index
                    }

                }
            }
            catch (Exception ex)
            {
                // Every exception from the loop is wrapped, including the bound-check
                // InvalidConfigurationException, so callers always see the outer "Failed to
                // deserialize" message with the original as inner exception.
                if (raiseIfError)
                {
                    BravorioErrorHandler.GetInstance().RaiseError(
                            new BravorioRaisedError()
                            {
                                BravorioErrorCode = BravorioErrorCodes.ErrorInvalidConfiguration,
                                CustomDescription = $"Failed to deserialize criteria matrix from {{DeviceDescriptorString}}",
                                DescriptionObjects = new object[] { deviceDescriptor },
                                Exception = ex
                            }
                            );
                }

                throw new InvalidConfigurationException($"Failed to deserialize criteria matrix in {deviceDescriptor}", ex);
            }

            // A matrix entry of -1 also lands here, so -1 in the file serves as an explicit "no
            // configuration" marker.
            if (configurationFileIndex == -1) //Not initialized meaning that no valid configuration was found for the targeted unit via criteriaMatrix search
            {
                if (raiseIfError)
                {
                    BravorioErrorHandler.GetInstance().RaiseError(
                            new BravorioRaisedError()
                            {
                                BravorioErrorCode = BravorioErrorCodes.ErrorInvalidConfiguration,
                                CustomDescription = $"No valid configuration found for {{deviceTypeString}}",
                                DescriptionObjects = new object[] { deviceDescriptor }
                            }
                            );
                }

                throw new InvalidConfigurationUndefinedException($"No valid configuration found in {deviceDescriptor}");
            }

            return configurationFileIndex;
        }

        /// <summary>
        /// The path is relative, so it resolves against the process's current working directory,
        /// not the assembly location.
        /// </summary>
        private static string ConfigurationRoot = "./ProductConfiguration/ConfigurationContainer";
    }
}
