/*
 * Checks that an instantiated DestroySelf clone leaves the scene once the frame time it has added
 * up reaches TimeTillDestroy.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DestroySelfTests {

	[Fact]
	public void An_instantiated_effect_is_removed_once_its_time_has_passed() {
		Engine.objects.Clear();
		GameObject prefab = Engine.Prefab(new GameObject("Spirit", typeof(DestroySelf)));
		prefab.GetComponent<DestroySelf>().TimeTillDestroy = 1;
		GameObject effect = Object.Instantiate(prefab, new Vector3(1, 2, 3), new Quaternion());

		// Three frames of 0.25 add up to 0.75, short of 1; the fourth reaches 1 and removes the
		// clone.
		for (int i = 0; i < 3; i++) Engine.Frame(0.25f);
		Assert.Contains(effect, Engine.objects);

		Engine.Frame(0.25f);
		Assert.DoesNotContain(effect, Engine.objects);
	}
}
