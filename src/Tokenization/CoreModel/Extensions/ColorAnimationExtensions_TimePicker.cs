using System;
using System.Diagnostics;

using CommunityToolkit.Maui.Core.Extensions;

using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "14.1.0.0")]
	static class ColorAnimationExtensions_TimePicker
	{
		public static Task<bool> TextColorTo(this TimePicker element, Color color, uint rate = 16, uint length = 250, Easing? easing = null, CancellationToken token = default(CancellationToken))
		{
			token.ThrowIfCancellationRequested();
			ArgumentNullException.ThrowIfNull(element);
			ArgumentNullException.ThrowIfNull(color);

			if (element is null)
			{
				throw new ArgumentException("Element must implement ITextStyle", nameof(element));
			}

			if (element.TextColor is null)
			{
				element.TextColor = Colors.Transparent;
			}

			var animationCompletionSource = new TaskCompletionSource<bool>(); // This will allow us to return a Task<bool> that will be either true, if the animation ran to completion, or false if it was cancelled.
			try
			{
				var animation = new Animation();
				animation.Add(0, 1, Animation_Red(element, color.Red));
				animation.Add(0, 1, Animation_Green(element, color.Green));
				animation.Add(0, 1, Animation_Blue(element, color.Blue));
				animation.Add(0, 1, Animation_Alpha(element, color.Alpha));
				animation.Commit(element, nameof(TextColorTo), rate, length, easing, (double d, bool b) => animationCompletionSource.SetResult(true)); // The delegate is called when the animation completes normally. If the animation is cancelled, it is not called. 
			}
			catch (ArgumentException e)
			{
				Trace.WriteLine($"{e.GetType().Name} thrown in {typeof(ColorAnimationExtensions_TimePicker).FullName}: {e.Message}");
				animationCompletionSource.SetResult(false);
			}

			return animationCompletionSource.Task.WaitAsync(token);
		}

		internal static Animation Animation_Red(TimePicker element, float targetRed)
			=> new(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);

		internal static Animation Animation_Green(TimePicker element, float targetGreen)
			=> new(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);

		internal static Animation Animation_Blue(TimePicker element, float targetBlue)
			=> new(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);

		internal static Animation Animation_Alpha(TimePicker element, float targetAlpha)
			=> new(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
	}
}
