/*
 * Maps a role type to a new instance of its Role subclass and passes the type through. Any type
 * without a case returns null, so the result can be null.
 */
using UnityEngine;

public class RoleFactory{

	public static Role GetRole(RoleType type) {
		switch (type) {
		case RoleType.BEAR:
                return new BearRole(type);
            case RoleType.CIVILIAN:
			return new CivilianRole(type);
		case RoleType.FOOL:
			return new FoolRole(type);
		case RoleType.GUARD:
			return new GuardRole(type);
		case RoleType.HUNTER:
			return new HunterRole(type);
		case RoleType.SEER:
			return new SeerRole(type);
		case RoleType.WEREWOLF:
			return new WerewolfRole(type);
		// WhiteWolfRole derives from WerewolfRole, so it also passes WerewolfRole type checks.
		case RoleType.WHITE_WOLF:
			return new WhiteWolfRole(type);
		case RoleType.WITCH:
			return new WitchRole(type);
        case RoleType.GOOD:
            return new GoodRole(type);
        default:
			return null;
		}
	}
}
