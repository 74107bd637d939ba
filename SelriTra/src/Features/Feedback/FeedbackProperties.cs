/*
 * Holds app and device details for a feedback report. It serializes to JSON under spaced key names
 * such as "App Version" rather than the C# property names.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Feedback
{
	public class FeedbackProperties
	{
		[JsonPropertyName("App Version")] public string AppVersion { get; set; }

		[JsonPropertyName("Build Status")] public string BuildStatus { get; set; }

		[JsonPropertyName("Platform")] public string Platform { get; set; }

		[JsonPropertyName("Manufacturer")] public string Manufacturer { get; set; }

		[JsonPropertyName("Model")] public string Model { get; set; }

		[JsonPropertyName("OS Version")] public string OSVersion { get; set; }

		[JsonPropertyName("Device Category")] public string DeviceCategory { get; set; }
	}
}
