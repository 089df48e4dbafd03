/*
 * Holds one timeline track's keyframes and the actions built from them, as a Unity
 * ScriptableObject. Editing methods sort, shift, prune and delete keys by frame, and the shifting
 * ones call the overridable updateCache so _caches follows the new key layout. The neighbour-frame
 * lookups walk _keys in list order, so they give correct results only after sort_keys has run;
 * several methods sort as a side effect. Lookups that miss return -1, false, null or a fresh
 * instance, depending on the method. Two index switches resolve actors and event targets in the
 * scene by tag or name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class GOTrack : ScriptableObject
{
		/// <summary>
		/// Private, but kept by Unity's serializer; get_actor_transform_by_index resolves nothing
		/// while it is zero or negative.
		/// </summary>
		[SerializeField]
		private int	_actor_index;
		
		public	int					_id;
		public 	string 				_name;
		public	GOTake				_parent_take;
		public 	List<GOKey> 	   	_keys = new List<GOKey>();
	    public 	List<GOAction> 		_caches = new List<GOAction>();
	    public 	bool				_fold_out = true;
	
		public int actor_index
		{
			get
			{
				return 	_actor_index;
			}
			set
			{
				_actor_index = value;
			}
		}
		
		/// <summary>
		/// Writes the Unity object name, not _name, as a one-based label: index 0 gives TRACK #1.
		/// </summary>
		public void set_name(int index)
		{
			name = "TRACK #"+(index+1);
		}
		
		public void set_name(string name)
		{
			_name = name;
		}
		
		public bool has_key_on_frame(int frame)
		{
				foreach(GOKey k in _keys)
				{
						if(k._frame == frame)
								return true;
				}
				return false;
		}
		
		/// <summary>
		/// Overridable defaults: no gizmos, no preview, type Unknown and empty dependency lists.
		/// </summary>
		public virtual void drawGizmos(float gizmo_size){}
		
		public virtual void previewFrame(float frame,GOTrack extraTrack = null) {}
		
		//Update the cache of this track based on the new keys state
		public virtual void updateCache() {}
		
		public virtual string getTrackType() {return "Unknown";}
		
		/// <summary>
		/// On a miss this returns a newly constructed GOKey instead of null, so callers cannot
		/// detect a miss with a null check.
		/// </summary>
		public GOKey get_key_on_frame(int frame)
		{
				foreach(GOKey k in _keys)
				{
						if(k._frame == frame)
								return k;
				}
				return new GOKey();
		}
        /// <summary>
        /// Sorts ascending by _frame; List.Sort is not stable, so keys that share a frame may swap
        /// places.
        /// </summary>
        public void sort_keys()
        {
            _keys.Sort(
			delegate(GOKey c, GOKey d)
			{
				return c._frame.CompareTo(d._frame);	
			} );
        }
		/// <summary>
		/// Removes every key on frame. The i-- rechecks the slot that RemoveAt shifted the next key
		/// into; without it, the second of two adjacent matches would survive.
		/// </summary>
		public void delete_key_on_frame(int frame)
		{
				for(int i=0; i<_keys.Count; i++)
				{
						if(_keys[i]._frame == frame)
						{
							_keys[i].destroy();
							_keys.RemoveAt(i);							
							i--;
						}
				}
		}
	
		/// <summary>
		/// Sorting first makes equal frames adjacent, so only the first key of each frame is kept:
		/// frames 3, 1, 3 become 1, 3.
		/// </summary>
		public void delete_duplicate_keys()
		{
				sort_keys();
				int _previous_frame = -1;
				for(int i=0; i<_keys.Count; i++)
				{
						if(i > 0 && _keys[i]._frame == _previous_frame)
						{
							_keys[i].destroy();
							_keys.RemoveAt(i);							
							i--;
						}
						else
						{
							_previous_frame = _keys[i]._frame;
						}
				}
		}
		/// <summary>
		/// Like destroy, this also removes the track itself with DestroyImmediate, so the caller
		/// must drop its reference.
		/// </summary>
		public void delete_all_keys()
		{
				foreach(GOKey k in _keys)
				{
						k.destroy();
				}
				destroy_cache();
				
				ScriptableObject.DestroyImmediate(this);
		}
		/// <summary>
		/// Keeps the key on frame itself and does not call updateCache.
		/// </summary>
		public void deleteKeysAfter(int frame)
		{
			for(int i=0; i<_keys.Count; i++)
			{
				if(_keys[i]._frame > frame)
				{
					_keys[i].destroy();
					_keys.RemoveAt(i);	
					i--;
				}
			}
		}
		public void destroy()
		{
				foreach(GOKey k in _keys)
				{
						k.destroy();
				}
				destroy_cache();
				ScriptableObject.DestroyImmediate(this);
		}
	
		public virtual List<GameObject> getDependencies()
		{
			return new List<GameObject>();
		}
		
		public virtual List<GameObject> updateDependencies(List<GameObject> newReferences, List<GameObject> oldReferences)
		{
			return new List<GameObject>();
		}
		
		/// <summary>
		/// Skips null entries; once _caches is set to null, a second call returns early.
		/// </summary>
		public void destroy_cache()
		{
				if(_caches == null)
						return;
				foreach(GOAction i in _caches)
				{
						if(i == null)
								continue;
						i.destroy();
				}
				_caches = null;
		}
	
		/// <summary>
		/// If frame is zero or less, every key moves; otherwise only keys at or after frame move.
		/// Keys 5 and 10 with frame 8 and amount 3 become 5 and 13.
		/// </summary>
		public void offset_keys_from_by(int frame,int amount)
		{
				if(_keys.Count <= 0)
						return;
				for(int i = 0; i<_keys.Count; i++)
				{
						if(frame <= 0 || _keys[i]._frame >= frame)
								_keys[i]._frame+=amount;
				}
				updateCache();
		}
	
		/// <summary>
		/// If the earliest key is below frame 1, every key moves by its absolute value plus one, so
		/// the earliest lands on 1: an earliest key of -3 shifts all keys by 4, and 0 shifts them
		/// by 1. Returns the shift, or 0 when nothing moved.
		/// </summary>
		public int shift_out_of_bounds_keys()
		{
				if(_keys.Count <= 0)
						return 0;
				sort_keys();
				if(_keys[0]._frame >= 1)
						return 0;
				int new_frame = 0;
				new_frame = Mathf.Abs(_keys[0]._frame)+1;
				foreach(GOKey k in _keys)
				{
						k._frame+=new_frame;
				}
				updateCache();
				return new_frame;
		}
	
		/// <summary>
		/// Returns the last action, in list order, that starts at or before frame: with actions at
		/// 1 and 20, frame 25 gives 20 and frame 10 gives 1. A frame earlier than every start gives
		/// the first action, and an empty list gives a new GOAction that is not stored in _caches.
		/// </summary>
		public GOAction get_action_containing_frame(int frame)
		{
			for(int i=_caches.Count-1;i>=0;i--)
			{
					if(frame >= _caches[i]._start_frame)
							return _caches[i];
			}
			if(_caches.Count > 0)
					return _caches[0];
			GOAction new_element = ScriptableObject.CreateInstance<GOAction>();
			return new_element;
		}
		/// <summary>
		/// Needs an exact _start_frame match; a miss returns a new instance that is not added to
		/// _caches.
		/// </summary>
		public GOAction get_action_for_frame(int start_frame)
		{
			foreach(GOAction i in _caches)
			{
					if(i._start_frame == start_frame)
					{
						return i;
					}
			}
			GOAction new_element = ScriptableObject.CreateInstance<GOAction>();
			return new_element;
		}
		
		public int get_action_index_for_frame(int start_frame)
		{
			for(int i=0;i<_caches.Count;i++)
			{
					if(_caches[i]._start_frame == start_frame)
					{
						return i;
					}
			}
			return -1;
		}
		
		public bool has_action_on_frame(int frame)
		{
			foreach(GOAction a in _caches)
			{
					if(a._start_frame == frame)
					{
							return true;
					}
			}
			return false;
		}
	
		/// <summary>
		/// Returns the first key past frame in list order. With keys 10, 20, 30, frame 25 gives 30;
		/// frame 30 wraps to 10 when whole_take is true and gives -1 otherwise.
		/// </summary>
		public int get_key_frame_after_frame(int frame, bool whole_take = true)
		{
				foreach(GOKey k in _keys)
				{
						if(k._frame > frame)
								return k._frame;
				}
				if(!whole_take)
						return -1;
				if(_keys.Count > 0)
						return _keys[0]._frame;
				else
						return -1;
		}
		/// <summary>
		/// Scans backward as the mirror of the method above: keys 10, 20, 30 with frame 5 wrap to
		/// 30 when whole_take is true.
		/// </summary>
		public int get_key_frame_before_frame(int frame, bool whole_take = true)
		{
				for(int i = _keys.Count-1; i>=0; i--)
				{
						if(_keys[i]._frame < frame)
								return _keys[i]._frame;
				}
				if(!whole_take)
						return -1;
				if(_keys.Count > 0)
						return _keys[_keys.Count-1]._frame;
				else
						return -1;
		}
	
		/// <summary>
		/// Both bounds must be positive, in order and holding keys, or the result is empty; only
		/// keys strictly between them are returned.
		/// </summary>
		public GOKey[] get_key_frames_in_between(int start_frame, int end_frame)
		{
				List<GOKey> frame_list = new List<GOKey>();
				if(start_frame <= 0 || end_frame <= 0 || start_frame>=end_frame ||
					!has_key_on_frame(start_frame) || !has_key_on_frame(end_frame))
				{
						return frame_list.ToArray();
				}
				sort_keys();
				foreach(GOKey k in _keys)
				{
						if(k._frame >= end_frame)
						{
								break;
						}
						if(k._frame > start_frame)
						{
								frame_list.Add(k);
						}
				}
				return frame_list.ToArray();
		}
	
		/// <summary>
		/// Each inner key becomes its fraction of the span: keys 10, 15, 20 with bounds 10 and 20
		/// give 0.5.
		/// </summary>
		public float[] get_key_frame_ratio_in_between(int start_frame, int end_frame)
		{
				List<float> frame_list = new List<float>();
				if(start_frame <= 0 || end_frame <= 0 || start_frame>=end_frame ||
					!has_key_on_frame(start_frame) || !has_key_on_frame(end_frame))
				{
						return frame_list.ToArray();
				}
				sort_keys();
				foreach(GOKey k in _keys)
				{
						if(k._frame >= end_frame)
						{
								break;
						}
                        else if (k._frame > start_frame)
                        {
                            frame_list.Add((float)(k._frame - start_frame) / (float)(end_frame - start_frame));
                        }
				}
				return frame_list.ToArray();
		}

		private static Comparison<GOKey> sx;
	
	    /// <summary>
	    /// Only indices 1 and 2 are mapped; any other index, or an object that GameObject.Find
	    /// cannot see because it is inactive or absent, gives null.
	    /// </summary>
	    public GameObject get_event_target_by_index(int index)
	    {
		   GameObject obj = null;
		   switch (index)
		   {
		      case 1:
			     obj = GameObject.Find("GameManager");
			     break;
		      case 2:
			     obj = GameObject.Find("CinemaObjectManager");
			     break;
		   }
	
		   if (obj == null)
			return null;
	
		   return obj;
	    }
	
		/// <summary>
		/// Returns null whenever this track's actor_index is not positive, before index is even
		/// checked. Unlisted indices or missing objects also give null; name lookups include the
		/// (Clone) suffix that Unity adds to instantiated objects.
		/// </summary>
		public Transform get_actor_transform_by_index(int index,bool bTranslation = false)
		{
		    if(actor_index<=0)
		    {
		        return null;
		    }
		    GameObject actorObject = null;
		    switch(index)
		    {
		        case 1://Hee Min
		            actorObject = GameObject.FindGameObjectWithTag("HeeMin");
		            break;
		        case 2://So Young
		            actorObject = GameObject.FindGameObjectWithTag("SoYoung");
		            break;
		        case 3://Ji Hyeon
		            actorObject = GameObject.FindGameObjectWithTag("JiHyeon");
		            break;
		        case 4://SungA
		            actorObject = GameObject.FindGameObjectWithTag("SungA");
		            break;
		        case 5://DalSoo
		            actorObject = GameObject.FindGameObjectWithTag("Dalsu");
		            break;
		        case 6://Bong Gu
		            actorObject = GameObject.FindGameObjectWithTag("BonGu");
		            break;
		        case 7://Eun Mi
		            actorObject = GameObject.FindGameObjectWithTag("EunMi");
		            break;
		        case 8://Cinema_Camera
				{
					// With bTranslation set, indices 8 and 9 both resolve to the shared
					// Cinema_Assets object instead of their camera.
					if(bTranslation)
						actorObject = GameObject.Find("Cinema_Assets");
					else
		            	actorObject = GameObject.Find("CinemaCamera");
		            break;
				}
		        case 9://Cinema_Camera2
				{
					if(bTranslation)
						actorObject = GameObject.Find("Cinema_Assets");
					else
		            	actorObject = GameObject.Find("CinemaCamera2");
		            break;
				}
		        case 10://Ghost Tree
		            actorObject = GameObject.Find("Ghost_TreeMan_PS4(Clone)");
		            break;
		        case 11://Ghost Hanged Girl
		            actorObject = GameObject.Find("Ghost_HangedGirl_PS4(Clone)");
		            break;
		        case 12://Choi Yin Hyeop
		            actorObject = GameObject.FindGameObjectWithTag("ChoiYinHyeop");
		            break;
		        case 13://Baby Spirit
		            actorObject = GameObject.Find("Ghost_BabySpirit_PS4(Clone)");
		            break;
		        case 14://Big Baby Ghost
		            actorObject = GameObject.Find("Ghost_BigBaby_PS4(Clone)");
		            break;
		        case 15://Mirrored Man
		            actorObject = GameObject.Find("Ghost_MirroredMan_PS4(Clone)");
		            break;
		        case 16://Kim Ji Won
		            actorObject = GameObject.Find("KimJiWon_PS4(Clone)");
		            break;
		        case 17://Choi Eun Mi_Young
		            actorObject = GameObject.Find("ChoiEunMi_Young_PS4(Clone)");
		            break;
		        case 18://Soyoung
		            actorObject = GameObject.FindGameObjectWithTag("CinemaSoyoung");
		            break;
		        case 19://Choi Eun Mi_Ghost
		            actorObject = GameObject.Find("ChoiEunMi_Ghost_PS4(Clone)");
		            break;

		        case 20://Ghost_FaceFish_PS4
		            actorObject = GameObject.Find("Ghost_FaceFish_PS4(Clone)");
		            break;

		        case 21://Ghost_LookbackGirl_PS4
		            actorObject = GameObject.Find("Ghost_LookbackGirl_PS4(Clone)");
		            break;

		        case 22://KimSungA_Ghost
		            actorObject = GameObject.Find("KimSungA_Ghost(Clone)");
		            break;

		        case 23://SeolJiHyeon_Bandaged
		            actorObject = GameObject.Find("SeolJiHyeon_Bandaged(Clone)");
		            break;

		        case 24://Heemin
		            actorObject = GameObject.FindGameObjectWithTag("CinemaHeemin");
					break;

		        case 25://Ghost Spider Girl
		            actorObject = GameObject.Find("Ghost_SpiderGirl_PS4(Clone)");
		            break;

		        case 26://MinJi
		            actorObject = GameObject.FindGameObjectWithTag("MinJi");
		            break;

		        case 27://Ghost_BlackGhost_Cinema
		            actorObject = GameObject.Find("Ghost_BlackGhost_Cinema(Clone)");
		            break;

		        case 28://ChoiEunMi_Giant
		            actorObject = GameObject.Find("ChoiEunMi_Giant(Clone)");
		            break;

		        case 29://KimSungA_MazeGhost
		            actorObject = GameObject.Find("KimSungA_MazeGhost_PS4(Clone)");
		            break;

		    }
		
		    if(actorObject == null)
		    {
				return null;
		    }
			
		    Transform ret = actorObject.transform;	
		    return ret;
		}
	}
