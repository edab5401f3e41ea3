/// <summary>
/// Interfaces that group analytics logging calls by area: experiences started and ended, errors,
/// targets acquired and lost, and app-level events such as install, upgrade, sessions, outside
/// activities and button presses. Each interface only declares calls, so one implementation can
/// take part in any subset of these areas.
/// </summary>
public interface IAnalyticsExperience
{
	/// <summary>
	/// The autoPlay flag is passed as a string, like every other value here, so callers format it
	/// before the call.
	/// </summary>
	void LogExperienceStarted(AnalyticsDefaultExperienceParameters defaultExperienceParameters,
		string initiatingChapter,
		string autoPlay);

	void LogExperienceEnded(AnalyticsDefaultExperienceParameters defaultExperienceParameters,
		string destinationChapter,
		string autoPlay,
		string reasonEnded);
}

public interface IAnalyticsError
{
	void LogError(AnalyticsDefaultErrorParameters defaultErrorParameters);
}

public interface IAnalyticsTarget
{
	void LogTargetAcquired(AnalyticsDefaultTargetParameters defaultTargetParameters);
	void LogTargetLost(AnalyticsDefaultTargetParameters defaultTargetParameters);
}


public interface IAnalyticsApp
{
	void LogAppInstalled(string deviceModel,
		string resolution,
		string language);

	void LogAppUpgraded(string oldVersion,
		string newVersion);

	void LogSessionStarted(string network);

	void LogSessionEnded();

	/**
	Called via activity incitation (hyperclick/button)
	**/
	void LogOutsideEventStarted(
		string outsideActivityCounter,
		string outsideActivityType,
		string outsideActivityName,
		string outsideActivityUrl,
		string userExperienceCounter,
		string targetAcquisitionCounter,
		string experienceId,
		string targetId,
		string projectId,
		string projectFolder);

	/// <summary>
	/// Takes the same arguments as LogOutsideEventStarted plus reasonEnded, so a start and its end
	/// can be matched by their counters.
	/// </summary>
	void LogOutsideEventEnded(
		string outsideActivityCounter,
		string outsideActivityType,
		string outsideActivityName,
		string outsideActivityUrl,
		string userExperienceCounter,
		string targetAcquisitionCounter,
		string experienceId,
		string targetId,
		string projectId,
		string projectFolder,
		string reasonEnded);


	/* ~UX tracking */

	void LogButtonPressed(string buttonName, string eventName);
}
