/*
 * Internal contract for reading a custom-template native ad's ID and assets by key, and reporting
 * clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
