/*
 * Declares an empty MonoBehaviour with no fields or methods; attaching it adds no behavior beyond
 * its presence on the object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using SimpleJSON;
using UnityEngine.UI;
using Stores;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Security;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine;
using Poly2Tri;
using Ferr;

public class Timer : MonoBehaviour
{
}
