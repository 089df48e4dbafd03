/*
 * Holds the playback settings for one sound: clip path, 3D and loop flags, base volume and pitch
 * with their random ranges, distance limits and whether occlusion is used. The constructor only
 * copies its arguments into the public fields.
 */
namespace Sound
{
	public class SoundInfo
	{
		public string	path;
		public bool		is3D;
		public bool		loop;
		public float	volume;
		public float	volumeRandom;
		public float	pitch;
		public float	pitchRandom;
		public float	minDistance;
		public float	maxDistance;
		public bool		occlusion;
		
		public SoundInfo(
			string path,
			bool is3D,
			bool loop,
			float volume,
			float volumeRandom,
			float pitch,
			float pitchRandom,
			float minDist,
			float maxDist,
			bool occlusion
		)
		{
			this.path			= path;
			this.is3D			= is3D;
			this.loop			= loop;
			this.volume			= volume;
			this.volumeRandom	= volumeRandom;
			this.pitch			= pitch;
			this.pitchRandom	= pitchRandom;
			this.minDistance	= minDist;
			this.maxDistance	= maxDist;
			this.occlusion		= occlusion;
		}
	}
}
