	
	/// <summary>
	/// Multisample anti-aliasing levels whose values are the sample counts, with None as 1.
	/// </summary>
	public enum AntiAliasing : int
	{
		None = 1,
		TwoMultiSampling = 2,
		FourMultiSampling = 4,
		EightMultiSampling = 8,
	}
