/*
 * Declares Chartboost enums for status-bar handling, click-error kinds and level categories;
 * CBLevelType counts up from 1.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
	
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	};
}
