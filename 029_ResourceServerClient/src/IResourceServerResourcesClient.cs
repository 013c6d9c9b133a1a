using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Client.Abstractions;
using ResourceServer.Client.Client.Implementations;
using ResourceServer.Common.Models.Resources.ScoreMethods;

namespace ResourceServer.Client
{
    /// <summary>
    /// Represents the ResourceServer API
    /// <para>
    /// Each property represents an Area on the ResourceServers ResourceAPI
    /// </para>
    /// </summary>
    public interface IResourceServerResourcesClient
    {
        /// <summary>
        /// Represents the UserPicture Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for actions on UserPictures
        /// </para>
        /// </summary>
        IUserPicturesResourceArea UserPictures { get; }

        /// <summary>
        /// Represents the Flag Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for actions on Flags
        /// </para>
        /// </summary>
        IFlagsResourceArea Flags { get; }

        /// <summary>
        /// Represents the Target Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for actions on Targets
        /// </para>
        /// </summary>
        ITargetsResourceArea Targets { get; }

        /// <summary>
        /// Represents the DbSize Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying of DbSize
        /// </para>
        /// </summary>
        ICoreResourcesArea Core { get; }

        /// <summary>
        /// Represents the Users Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying of user information
        /// </para>
        /// </summary>
        IUsersResourceArea Users { get; }

        /// <summary>
        /// Represents the Favorite exercise sets Area on the Resource servers ResourceAPI
        /// <para>
        /// Allows for querying favorite exercise sets
        /// </para>
        /// </summary>
        IFavoriteExerciseSetsResourceArea FavoriteExerciseSets { get; }

        /// <summary>
        /// Represents the Hephaistos Definitions Area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying of definitions related to Hephaistos
        /// </para>
        /// </summary>
        IHephaistosDefinitionsResourcesArea HephaistosDefinitions { get; }
        
        /// <summary>
        /// Represents the Exercise Definitions area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying of exercise definitions
        /// </para>
        /// </summary>
        public IGenericDefinitionResourceArea<string, System.Collections.Generic.KeyValuePair<System.Guid, string>> ExerciseDefinitions { get; }
        
        /// <summary>
        /// Represents the Weapon Definitions area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying of weapon definitions
        /// </para>
        /// </summary>
        public IWeaponDefinitionsResourceArea WeaponDefinitions { get; }

        /// <summary>
        /// Represents the penalty definitions area on the ResourceServers ResourceAPI.
        /// </summary>
        IPenaltyDefinitionsResourceArea PenaltyDefinitions { get; }

        /// <summary>
        /// Represents the HardwareTargetPictures area on the ResourceServers ResourceAPI
        /// <para>
        /// Allows for querying HardwareTargetPictures
        /// </para>
        /// </summary>
        IHardwareTargetPicturesResourceArea HardwareTargetPictures { get; }
        
        /// <summary>
        /// Provides access to operations related to custom translations on the ResourceServers ResourceAPI
        /// </summary>
        ICustomTranslationsResourceArea CustomTranslations { get; }
        
        /// <summary>
        /// Provides access to operations for managing authentication tokens and usernames from assets file
        /// </summary>
        IPackageArea PackageArea { get; }
        
        /// <summary>
        /// Provides access to operations related to score methods on the ResourceServers ResourceAPI
        /// </summary>
        IScoreMethodsResourceArea ScoreMethods { get; }
    }
}
