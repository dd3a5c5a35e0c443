/*
 * Maps validator type names in their stored form to the discriminator enum and back. The two
 * switches are inverses, so a new validator needs an arm in both or it converts in one direction
 * only; any name or value without an arm throws NotSupportedException.
 */
using System;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;

public class PropertyValidatorTranslator {
	/// <summary>
	/// Matching is exact and case-sensitive; a null or unknown name falls to the discard arm and
	/// throws. For example, "ValidatorCoordX" yields XCoordinate.
	/// </summary>
	internal static PropertyValidatorDiscriminator To(string validatorTypeName)
	{
        // Stored names do not always follow member names (ValidatorCoordY pairs with YCoordinate),
        // so each pair is spelled out by hand.
        return validatorTypeName switch
		{
			"ValidatorBooleanTextAfter" => PropertyValidatorDiscriminator.BooleanTextAfter,
			"ValidatorBooleanTextBefore" => PropertyValidatorDiscriminator.BooleanTextBefore,
			"ValidatorBooleanTextFalse" => PropertyValidatorDiscriminator.BooleanTextFalse,
			"ValidatorBooleanTextTrue" => PropertyValidatorDiscriminator.BooleanTextTrue,
			"ValidatorCoordX" => PropertyValidatorDiscriminator.XCoordinate,
			"ValidatorCoordY" => PropertyValidatorDiscriminator.YCoordinate,
			"ValidatorDateTime" => PropertyValidatorDiscriminator.DateTime,
			"ValidatorDecimalPlaces" => PropertyValidatorDiscriminator.DecimalPlaces,
			"ValidatorDisplayText" => PropertyValidatorDiscriminator.DisplayText,
			"ValidatorElementWidth" => PropertyValidatorDiscriminator.ElementWidth,
			"ValidatorIntFloatMaxValue" => PropertyValidatorDiscriminator.IntFloatMaxValue,
			"ValidatorIntFloatMinValue" => PropertyValidatorDiscriminator.IntFloatMinValue,
			"ValidatorIntFloatTextAfter" => PropertyValidatorDiscriminator.IntFloatTextAfter,
			"ValidatorIntFloatTextBefore" => PropertyValidatorDiscriminator.IntFloatTextBefore,
			"ValidatorIntFloatWidth" => PropertyValidatorDiscriminator.IntFloatWidth,
			_ => throw new NotSupportedException(),
		};
	}

	/// <summary>
	/// Gives the exact stored name for each of the fifteen listed discriminators; any other value,
	/// such as one cast from an out-of-range integer, throws NotSupportedException.
	/// </summary>
	internal static string From(PropertyValidatorDiscriminator discriminator)
	{
        return discriminator switch
		{
			PropertyValidatorDiscriminator.BooleanTextAfter => "ValidatorBooleanTextAfter",
			PropertyValidatorDiscriminator.BooleanTextBefore => "ValidatorBooleanTextBefore",
			PropertyValidatorDiscriminator.BooleanTextFalse => "ValidatorBooleanTextFalse",
			PropertyValidatorDiscriminator.BooleanTextTrue => "ValidatorBooleanTextTrue",
			PropertyValidatorDiscriminator.XCoordinate => "ValidatorCoordX",
			PropertyValidatorDiscriminator.YCoordinate => "ValidatorCoordY",
			PropertyValidatorDiscriminator.DateTime => "ValidatorDateTime",
			PropertyValidatorDiscriminator.DecimalPlaces => "ValidatorDecimalPlaces",
			PropertyValidatorDiscriminator.DisplayText => "ValidatorDisplayText",
			PropertyValidatorDiscriminator.ElementWidth => "ValidatorElementWidth",
			PropertyValidatorDiscriminator.IntFloatMaxValue => "ValidatorIntFloatMaxValue",
			PropertyValidatorDiscriminator.IntFloatMinValue => "ValidatorIntFloatMinValue",
			PropertyValidatorDiscriminator.IntFloatTextAfter => "ValidatorIntFloatTextAfter",
			PropertyValidatorDiscriminator.IntFloatTextBefore => "ValidatorIntFloatTextBefore",
			PropertyValidatorDiscriminator.IntFloatWidth => "ValidatorIntFloatWidth",
			_ => throw new NotSupportedException(),
		};
	}
}
