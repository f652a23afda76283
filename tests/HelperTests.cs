/*
 * Checks the standalone helpers with fixed inputs: angle math, modulo, string trimming and word
 * wrapping, task lookup, and item selection, two of them by capturing Console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests {
	[Fact]
	public void CustomMathOffsetsWrapsOnceAndTakesModulo() {
		// From (1, 1), a distance of 2 at 90 lands at (1, 3), so angles are in degrees with 90
		// pointing up.
		Vector2 offset = CustomMath.PolarOffset(new Vector2(1, 1), 2, 90);
		Assert.Equal(1, offset.x, 4);
		Assert.Equal(3, offset.y, 4);
		// WrapAngle shifts by 360 only once: 800 becomes 440, not 80.
		Assert.Equal(330, CustomMath.WrapAngle(-30));
		Assert.Equal(40, CustomMath.WrapAngle(400));
		Assert.Equal(440, CustomMath.WrapAngle(800));
		Assert.Equal(90, CustomMath.WrapAngle(90));
		// The result is non-negative for a negative left side, and a zero divisor gives 0.
		Assert.Equal(3, CustomMath.modulo(-1, 4));
		Assert.Equal(0, CustomMath.modulo(5, 0));
	}

	[Fact]
	public void CustomStringTrimsAndBreaksBeforeTheWordThatCrossesTheLine() {
		StringWriter console = new StringWriter();
		Console.SetOut(console);
		Assert.Equal("Textures/cat", CustomString.TrimStart("Art/Textures/cat", "Art/"));
		// Breaks go after the space, before the word that would cross the width; a single word
		// longer than the width stays whole.
		Assert.Equal("ab cd \nefghijkl", CustomString.AddCarriageReturns("ab cd efghijkl", 8));
		Assert.Equal("hello \nworld", CustomString.AddCarriageReturns("hello world", 8));
		Assert.Equal("one two \nthree four", CustomString.AddCarriageReturns("one two three four", 10));
		Assert.Equal("short", CustomString.AddCarriageReturns("short", 8));
		Assert.Equal("one two \nthree \nfour five \nsix", CustomString.AddCarriageReturns("one two three four five six", 10));
		Assert.Equal("abcdefghij", CustomString.AddCarriageReturns("abcdefghij", 8));
		// None of these inputs may make the wrapper print that message.
		Assert.DoesNotContain("loop broken", console.ToString());
	}

	[Fact]
	public void TaskWithNameFindsAnIconAndElseNull() {
		TaskInfo pot = TaskLookup.TaskWithName("pot");
		Assert.Equal("Cook a stew", pot.description);
		Assert.Equal("dragndrop_task", pot.scene);
		Assert.Null(TaskLookup.TaskWithName("dragon"));
	}

	[Fact]
	public void ItemsHandlerLogsTheItemsName() {
		StringWriter console = new StringWriter();
		Console.SetOut(console);
		Engine.Reset();
		PickableItem item = new GameObject("item").AddComponent<PickableItem>();
		item.info = PickableItemLookup.items[1];
		new GameObject("handler").AddComponent<ItemsHandler>().SelectItem(item);
		// Entry 1 of the item catalogue is the shuriken, and SelectItem writes just its name.
		Assert.Equal("shuriken", console.ToString().Trim());
	}
}
