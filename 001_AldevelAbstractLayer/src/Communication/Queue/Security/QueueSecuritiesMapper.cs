/*
 * Turns a SecurityModel into the SerializablePermissions form carried on the queue. It walks the
 * levels, then each level's sets, then each set's allowed and denied identities, building one
 * serializable object per source object in the same order. Nothing is filtered or merged, so
 * counts and order match the source.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.Communication.Queue.MessageDefinition;
using Aldevel.AbstractLayer.Security;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.Framework.Utils;

namespace Aldevel.AbstractLayer.Communication.Queue.Security
{
	public class QueueSecuritiesMapper : ISecurityModelMapper<SerializablePermissions>
	{
		/// <summary>
		/// Only PermissionsLevels is assigned, and the object initializer replaces the empty list
		/// made by the parameterless constructor.
		/// </summary>
		public SerializablePermissions MapSecurities(SecurityModel p_SecurityModel)
		{
			SerializablePermissions permissions = new SerializablePermissions
			{
				PermissionsLevels = MapPermissionLevels(p_SecurityModel.PermissionLevels.ToList())
			};

			return permissions;
		}

		private List<SerializablePermissionsLevel> MapPermissionLevels(List<PermissionLevel> p_PermissionLevels)
		{
			// Capacity matches the source count, since the loop adds exactly one level per source
			// level.
			var permissionsLevels = new List<SerializablePermissionsLevel>(p_PermissionLevels.Count);

			foreach (var permissionLevel in p_PermissionLevels)
			{
				permissionsLevels.Add(MapPermissionLevel(permissionLevel));
			}

			return permissionsLevels;
		}

		private SerializablePermissionsLevel MapPermissionLevel(PermissionLevel p_PermissionLevel)
		{
			SerializablePermissionsLevel permissionLevel = new SerializablePermissionsLevel
			{
				Name = p_PermissionLevel.Name,
				PermissionsSets = new List<SerializablePermissionsSet>(p_PermissionLevel.PermissionSets.Count)
			};

			foreach (var permissionsSet in p_PermissionLevel.PermissionSets)
			{
				// Add checks each mapped set with Precondition.NotNull before appending it to the
				// list assigned in the initializer above.
				permissionLevel.Add(MapPermissionSet(permissionsSet));
			}

			return permissionLevel;
		}

		private SerializablePermissionsSet MapPermissionSet(PermissionSet p_PermissionsSet)
		{

			// AnonymousUserState is not assigned here, so it stays Undefined from the
			// parameterless constructor; only IsAnonymousAllowed carries the source flag.
			var securitySet = new SerializablePermissionsSet
			{
				Name = p_PermissionsSet.Name,
				IsAnonymousAllowed = p_PermissionsSet.AllowAnonymous,
				AllowedMembers = MapIdentityList(p_PermissionsSet.AllowedIdentities),
				DeniedMembers = MapIdentityList(p_PermissionsSet.DeniedIdentities)
			};

			return securitySet;
		}

		private SerializableMembers MapIdentityList(List<IdentityModel> p_Identities)
		{
			var members = new SerializableMembers();
			
			foreach (var identity in p_Identities)
			{
				// IsGroup and Type come from the same case-insensitive test, so a type of "group"
				// gives true and Group; every member gets the same fixed SerializableSecurityType
				// value.
				members.Add(new SerializableMember
				{
					Name = identity.Identity,
					IsGroup = StringUtilities.EqualsIgnoreCase("Group", identity.Type),
					NameIsCaseSensitive = identity.NameIsCaseSensitive,
					Type = MapMemberType(identity.Type),
					SecurityType = SerializableSecurityType.Sitecore
				});
			}

			return members;
		}

		/// <summary>
		/// Defaults to User, and only a type equal to "Group" ignoring case maps to Group.
		/// </summary>
		private MemberType MapMemberType(string p_Type)
		{
			var type = MemberType.User;

			if (StringUtilities.EqualsIgnoreCase("Group", p_Type))
			{
				type = MemberType.Group;
			}

			return type;
		}
	}
}
