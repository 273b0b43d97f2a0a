using System;

namespace DentalConfig
{
    /// <summary> Tells whether a feature is enabled, and until when. </summary>
    public delegate bool FeatureEnabledCheck(string featureName, out DateTime? expirationDate);

    /// <summary> Answers for options that depend on a feature, through the check it was created with. </summary>
    public class FeatureDependentOptionValidator
    {
        private readonly FeatureEnabledCheck _isFeatureEnabled;

        public FeatureDependentOptionValidator(FeatureEnabledCheck isFeatureEnabled)
        {
            _isFeatureEnabled = isFeatureEnabled;
        }

        public bool IsFeatureEnabled(string featureName, out DateTime? expirationDate)
        {
            return _isFeatureEnabled(featureName, out expirationDate);
        }
    }

    public static class FeatureDependentOptionHelper
    {
        public static FeatureDependentOptionValidator Create(FeatureEnabledCheck isFeatureEnabled)
        {
            return new FeatureDependentOptionValidator(isFeatureEnabled);
        }
    }
}
