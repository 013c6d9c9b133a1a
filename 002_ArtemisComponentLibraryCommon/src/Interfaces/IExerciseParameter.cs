using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.ComponentLibrary.Common.Models;
using Hephaistos.Common.Interfaces;


namespace Artemis.ComponentLibrary.Common.Interfaces
{
    public interface IExerciseParameter : IHephaistosComponent
    {
        /// <summary>
        /// Determines whether a parameter is target specific.
        /// Target specific parameter affect parameter score for these targets only.
        /// </summary>
        /// <value></value>
        bool IsTargetSpecific { get; }

        /// <summary>
        /// Method is called, if a ArtemisShot is generated for the current exercise
        /// </summary>
        /// <param name="shot"></param>
        void ProcessShot(ArtemisShot shot);


        /// <summary>
        /// Returns the parameter's result from the shots processed so far.
        /// </summary>
        ParameterResultAbstract GetCurrentResult();

        /// <summary>
        /// Get all presentations that can be accessed by the rule. This is mainly used 
        /// to obtain meta data like the AccessIdentifier to set the contents
        /// in the corresponding view.
        /// </summary>
        /// <returns></returns>
        List<InfoLayerContributorMetaData> GetInfoLayerContributorMetaDataList();

        /// <summary>
        /// Clears the state built up by ProcessShot.
        /// </summary>
        void ResetParameter();
    }
}
