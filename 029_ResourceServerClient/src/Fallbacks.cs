/*
 * Holds static default values that resource areas pass to SafelyExecute, as in CoreResourceArea,
 * ExerciseDefinitionsResourceArea and FlagsResourceArea. Each member is an expression-bodied
 * property, so every read evaluates it again. Collection fallbacks are empty sequences, and
 * single-item fallbacks are null or default, so callers must check for null rather than expect a
 * placeholder object.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.WeaponInformations;
using ResourceServer.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ResourceServer.Client
{
    public static class Fallbacks
    {
        #region Settings
        /// <summary>
        /// Decodes the string below on every access and returns a new array each time, so a caller
        /// that changes the bytes does not affect later reads. The byte and base64 fallbacks
        /// therefore always describe the same image.
        /// </summary>
        public static byte[] FlagByNationValueFallback => Convert.FromBase64String(FlagBase64StringNationFallback);
        public static string FlagBase64StringNationFallback => "iVBORw0KGgoAAAANSUhEUgAAAfQAAAFNCAMAAADBzW0FAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAGUExURQAAAAAAAKVnuc8AAAACdFJOU/8A5bcwSgAAAAlwSFlzAAAOwwAADsMBx2+oZAAAAttJREFUeF7t0QEBAAAIwyDfv7RBGBW4hVM6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0kGlg0oHlQ4qHVQ6qHRQ6aDSQaWDSgeVDiodVDqodFDpoNJBpYNKB5UOKh1UOqh0UOmg0jnbAw3ZioOd0cruAAAAAElFTkSuQmCC";

        /// <summary>
        /// A 15000 by 15000 SVG whose viewBox runs from -7500 to 7500 on both axes, centring the
        /// origin, and filled by a single white rectangle.
        /// </summary>
        public static string TargetSvgByIdValueFallback => "<?xml version=\"1.0\" encoding=\"utf-8\"?><svg id=\"SvgGdi_output\" xmlns=\"http://www.w3.org/2000/svg\"\r\nxmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"15000\" height=\"15000\" viewBox=\"-7500, -7500, 15000, 15000\">\r\n<g id=\"root_group\" style=\"shape-rendering:geometricPrecision;\">\r\n<rect id=\"background\" width=\"15000\" y=\"-7500\" height=\"15000\" x=\"-7500\"\r\nstyle=\"opacity:1;fill:rgb(255,255,255);\" />\r\n</g>\r\n</svg>";
        /// <summary>
        /// The same canvas as above plus twelve "target not found" labels placed diagonally from
        /// (-6000,-6000) to (5000,5000) in steps of 1000.
        /// </summary>
        public static string TargetSvgTargetNotFound => "<?xml version=\"1.0\" encoding=\"utf-8\"?><svg id=\"SvgGdi_output\" xmlns=\"http://www.w3.org/2000/svg\"\r\nxmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"15000\" height=\"15000\" viewBox=\"-7500, -7500, 15000, 15000\">\r\n<g id=\"root_group\" style=\"shape-rendering:geometricPrecision;\">\r\n<rect id=\"background\" width=\"15000\" y=\"-7500\" height=\"15000\" x=\"-7500\" style=\"opacity:1;fill:rgb(255,255,255);\" />\r\n<g id=\"text\" style=\"font-family:Arial;font-size:200.0pt\">\r\n<text x=\"-6000\" y=\"-6000\">target not found</text>\r\n<text x=\"-5000\" y=\"-5000\">target not found</text>\r\n<text x=\"-4000\" y=\"-4000\">target not found</text>\r\n<text x=\"-3000\" y=\"-3000\">target not found</text>\r\n<text x=\"-2000\" y=\"-2000\">target not found</text>\r\n<text x=\"-1000\" y=\"-1000\">target not found</text>\r\n<text x=\"0\" y=\"0\">target not found</text>\r\n<text x=\"1000\" y=\"1000\">target not found</text>\r\n<text x=\"2000\" y=\"2000\">target not found</text>\r\n<text x=\"3000\" y=\"3000\">target not found</text>\r\n<text x=\"4000\" y=\"4000\">target not found</text>\r\n<text x=\"5000\" y=\"5000\">target not found</text></g>\r\n</g></svg>";
        #endregion

        #region CoreResources
        /// <summary>
        /// Null, so GetDbSizeOrDefault can return null.
        /// </summary>
        public static GetDbSizeResponse DbSizeResponseFallback => null;
        #endregion

        #region UserResources
        /// <summary>
        /// The user collection fallbacks are empty arrays rather than null, so callers can
        /// enumerate them directly.
        /// </summary>
        public static IEnumerable<UserDataModel> AllUsersFallback => Array.Empty<UserDataModel>();
        public static IEnumerable<UserDataModel> SearchFallback => Array.Empty<UserDataModel>();
        public static IEnumerable<UserDataModel> FilterUsersFallback => Array.Empty<UserDataModel>();
        public static UserDataModel FirstUserFallback => null;
        #endregion

        #region Flags
        #endregion

        #region CustomTranslations
        #endregion

        #region ExerciseDefinitionResources
        public static string GetDefinitionFallback => null;

        /// <summary>
        /// default for Guid is Guid.Empty.
        /// </summary>
        public static Guid GetDefinitionIdFallback => default;

        /// <summary>
        /// Used by ExerciseDefinitionsResourceArea.GetDefinitionKeysOrDefault to build an empty key
        /// response.
        /// </summary>
        public static IEnumerable<KeyValuePair<Guid, string>> GetExercisesDefinitionKeys => Array.Empty<KeyValuePair<Guid, string>>();

        #endregion

        #region WeaponDefinitionResources
        public static Weapon WeaponDefinitionFirstFallback => null;

        public static IEnumerable<KeyValuePair<Guid, string>> GetWeaponsDefinitionKeysFallback => Array.Empty<KeyValuePair<Guid, string>>();
        #endregion

        #region WeaponResources
        public static IEnumerable<Weapon> GetWeaponsFallBack => Enumerable.Empty<Weapon>();
        #endregion

        #region PenaltyDefinitionResources
        public static PenaltyModel PenaltyDefinitionFirstFallback => null;
        public static IEnumerable<PenaltyModel> GetPenaltiesFallback => Enumerable.Empty<PenaltyModel>();

        #endregion

        #region HardwareTargetPicturesResources
        #endregion
    }
}
