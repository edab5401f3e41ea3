/*
 * Base factory data that builds an AnalyticsImplementation for an AnalyticsManager.
 */
using UnityEngine;

public abstract class AnalyticsImplementationData :
    DataBase<AnalyticsImplementation, AnalyticsManager>
{
}
