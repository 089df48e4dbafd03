/*
 * Lets byte arrays serve as dictionary or set keys by content. Two arrays are equal when both are
 * null, or when they have the same length and the same bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class ByteArrayComparer : IEqualityComparer<byte[]> {
	public ByteArrayComparer() {
	}
	public bool Equals(byte[] left, byte[] right) {
		if (left == null || right == null) {
			return left == right;
		}
		if (left.Length != right.Length) {
			return false;
		}
		for (int i = 0; i < left.Length; i++) {
			if (left[i] != right[i]) return false;
		}
		return true;
	}

	public int GetHashCode(byte[] key) {
		if (key == null)
			throw new ArgumentNullException("key");
		
		// The hash is the byte sum, so equal arrays always hash alike, though reordered bytes
		// collide: {1,2} and {2,1} both give 3.
		int sum = 0;
		foreach (byte cur in key){
			sum += cur;
		}
		return sum;
	}
}
