/*
 * Base for the easing classes, holding the 2π and π/2 constants.
 */
using System;

internal abstract class Ease
{
	protected const double TWO_PI = Math.PI * 2;
	protected const double HALF_PI = Math.PI * .5f;
}
