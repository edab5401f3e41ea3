/*
 * Serializable settings for the Mixpanel analytics backend, holding which analytic interfaces it
 * serves and its project token. Create passes these and a serializer to a new
 * MixpanelImplementation.
 */
using UnityEngine;
using System;

[Serializable]
public class MixpanelImplementationData : AnalyticsImplementationData
{
	/// <summary>
	/// Defaults to errors only; combine flags with | to serve more areas.
	/// </summary>
	public AnalyticInterface interfaces = AnalyticInterface.ErrorAnalytics;

	public string token = string.Empty;

	MixpanelSerializer serializer;

	/// <summary>
	/// This constructor leaves the serializer unset; only the three-argument constructor supplies
	/// one.
	/// </summary>
	public MixpanelImplementationData(){}

	public MixpanelImplementationData(AnalyticInterface interfaces, string token, MixpanelSerializer serializer)
	{
		this.interfaces = interfaces;
		this.token = token;
		this.serializer = serializer;
	}

	public override AnalyticsImplementation Create(AnalyticsManager container)
	{
		if (string.IsNullOrEmpty(token))
		{
		}

		return new MixpanelImplementation(container, interfaces, token, serializer);
	}
}




[Flags]
public enum AnalyticInterface : short
{
	/// <summary>
	/// Each value is a distinct bit, so any combination of them fits in the short.
	/// </summary>
	ApplicationAnalytics = 0x01,
	TargetAnalytics = 0x02,
	ExperienceAnalytics = 0x04,
	ErrorAnalytics = 0x08
}
