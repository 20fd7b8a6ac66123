/*
 * Declares an empty class in the DentedPixel namespace, with no members.
 */
using UnityEngine;

namespace DentedPixel {
	public class LeanDummy {
	}
}
