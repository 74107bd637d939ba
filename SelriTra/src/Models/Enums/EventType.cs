/*
 * Event categories marked for JsonStringEnumConverter. Some members carry EnumMember values such
 * as "GS" or "1000", while the others carry the project's StringValue attribute. The text a member
 * maps to therefore depends on which attribute a reader consults.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public enum EventType
	{
		[StringValue("itf")]
		itf,
		[EnumMember(Value = "GS")]
		Grand_Slam,
		[EnumMember(Value = "WC")]
		World_Cup,
		[EnumMember(Value = "XXI")]
		NextGen_XXI,
		[EnumMember(Value = "1000")]
		QUATEZO_MASTERS_1000,
		[EnumMember(Value = "500")]
		QUATEZO_500,
		[EnumMember(Value = "250")]
		QUATEZO_250,
		[EnumMember(Value = "DC")]
		ITF_Davis_Cup,
		[EnumMember(Value = "DCR")]
		ITF_Davis_Cup_Round,
		[StringValue("Challenger_Tour")]
		ch,
		[StringValue("SelriTra")]
		tour,
		[StringValue("Other")]
		Other
	}
}
