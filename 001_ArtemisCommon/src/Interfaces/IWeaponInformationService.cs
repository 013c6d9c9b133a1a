/*
 * Asynchronous contract for listing weapons, optionally filtered by category, as objects or
 * name-to-id maps, and for fetching one weapon by id, plain or translated.
 */
using Artemis.Common.DataModels.WeaponInformations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Artemis.Common.Interfaces;
public interface IWeaponInformationService
{
    public Task<List<Weapon>> GetAvailableWeapons();
    public Task<List<Weapon>> GetAvailableWeaponsByCategory(string category);
    /// <summary>
    /// Name-keyed dictionaries can hold only one id per weapon name.
    /// </summary>
    public Task<Dictionary<String, Guid>> GetAvailableWeaponsNameIdList();
    public Task<Dictionary<String, Guid>> GetAvailableWeaponsNameIdListByCategory(string category);
    public Task<Weapon> GetWeapon(Guid id);
    public Task<Weapon> GetWeaponTranslated(Guid id);
}
