using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
using UnityEditorInternal;
#endif



public class CostumeBuildSetter : MonoBehaviour {

    public GameObject baseCharacter;
    public GameObject[] characters;
    public bool applyPrefab = false;

    public void Build()
    {
#if UNITY_EDITOR
        foreach (var c in characters)
        {
            CopyAllComponents(baseCharacter, c);
        }
#endif
    }

    private void CopyAllComponents( GameObject src, GameObject tar )
    {
#if UNITY_EDITOR
        foreach ( var c in tar.GetComponents<Component>() )
        {
            if ( !(c is SkinnedMeshRenderer) && !(c is MeshRenderer) && !(c is Transform) )
            {
                DestroyImmediate( c );
            }
        }

        foreach( var c in src.GetComponents<Component>())
        {
            if ( !(c is SkinnedMeshRenderer) && !(c is MeshRenderer) && !(c is Transform) )            
            {
                ComponentUtility.CopyComponent(c);
                ComponentUtility.PasteComponentAsNew(tar);
            }
        }

        CopyAllObjects( src.transform, tar.transform );

        UpdateAnimatorExtend(tar);
        UpdateCharacterShadow( src, src.transform, tar, tar.transform );
        UpdateHeadTracer( tar );
        UpdateDynamicBones(tar);
#endif
    }

    private void CopyAllObjects( Transform src, Transform tar )
    {
#if UNITY_EDITOR
        foreach ( Transform srcChild in src )
        {
            foreach ( Transform tarChild in tar )
            {
                if ( tarChild.name == srcChild.name )
                {
                    CopyAllComponents(srcChild.gameObject, tarChild.gameObject);
                    break;
                }
            }
        }
#endif
    }

    private void UpdateCharacterShadow( GameObject src, Transform srcRoot, GameObject tar, Transform tarRoot )
    {
#if UNITY_EDITOR
        if ( srcRoot == null || tarRoot == null )
            return;
        
        if ( srcRoot == src.transform )
        {
            CharacterBehaviour cc = tar.GetComponent<CharacterBehaviour>();
            if ( cc == null )
                return;

            cc.meshRenderers.Clear();
        }

        if ( srcRoot.GetComponent<SkinnedMeshRenderer>() != null && tarRoot.GetComponent<SkinnedMeshRenderer>() != null )
        {
            CharacterBehaviour cc = tar.GetComponent<CharacterBehaviour>();
            if ( cc != null )
            {
                cc.meshRenderers.Add( tarRoot.GetComponent<SkinnedMeshRenderer>() );
            }
        }

        int i = 0;
        foreach (Transform srcChild in srcRoot)
        {
            if (tarRoot.childCount > i)
            {
                Transform tarChild = tarRoot.GetChild(i);
                UpdateCharacterShadow(src, srcChild, tar, tarChild);
            }
            i++;
        }
#endif
    }

    private void UpdateAnimatorExtend(GameObject 
        tar)
    {
#if UNITY_EDITOR

        CharacterBehaviour cc = tar.GetComponent<CharacterBehaviour>();
        if ( cc == null )
            return;

        Transform rootTarget = HardFindGameObject(tar.transform, "root_target").transform;
        CharacterRootNodeBehaviour cr = rootTarget.parent.GetComponent<CharacterRootNodeBehaviour>();
        if ( cr == null )
            cr = rootTarget.parent.gameObject.AddComponent<CharacterRootNodeBehaviour>();

        cr.name = "rootnode";
        cr.transform.localPosition = Vector3.zero;
        cr.transform.localRotation = Quaternion.identity;
        cr.transform.localScale = new Vector3( 1, 1, 1 );

        foreach ( Transform tr in cr.transform )
        {
            tr.localPosition = Vector3.zero;
            tr.localRotation = Quaternion.identity;
        }
        

        cc.animatorExtend = cc.gameObject.GetComponent<AnimatorExtend>();
        if (cc.animatorExtend == null)
        {
            cc.animatorExtend = cc.gameObject.AddComponent<AnimatorExtend>();
            cc.animatorExtend.OnSetRootTarget();
        }
#endif
    }

    private void UpdateHeadTracer( GameObject tar )
    {
#if UNITY_EDITOR
        SimpleHeadTracer sht = tar.GetComponentInChildren<SimpleHeadTracer>();
        if ( sht == null )
            return;

        sht.gameObject.name = "headTracerRoot";

        sht._body_bone = HardFindGameObject(tar.transform, "Bip001 Pelvis" );
		sht._eye_bone = HardFindGameObject( tar.transform, "Bip001 Head" );
        sht._neck_bones = new bending_segement[] {
                new bending_segement () {
				    _start_transform =  HardFindGameObject(sht._body_bone.transform, "Bip001 Spine" ).transform,
				    _end_transform   = tar.transform.HasChild("Bip001 Spine1")? HardFindGameObject(sht._body_bone.transform, "Bip001 Spine1").transform: null,
				    _bending_multiplier = 0.125f,
				    _max_angle_difference = 12,
				    _max_bending_angle = 30,
				    _responsiveness = 5,
				    _threshold_angle_difference = 0.2f },
                new bending_segement () {
				    _start_transform =  HardFindGameObject(sht._body_bone.transform, "Bip001 Neck" ).transform,
				    _end_transform   = null,
				    _bending_multiplier = 0.125f,
				    _max_angle_difference = 18,
				    _max_bending_angle = 60,
				    _responsiveness = 6,
				    _threshold_angle_difference = 0.2f }};
#endif
    }

    private void UpdateDynamicBones( GameObject tar )
    {
#if UNITY_EDITOR
        DynamicBone[] dbs = tar.GetComponentsInChildren<DynamicBone>();
        if ( dbs.Length == 0 )
            return;

        foreach ( var db in dbs )
        {
            DynamicBone dbNew = tar.AddComponent<DynamicBone>();
            dbNew.ExCopyFrom( db );

            Transform t_root = HardFindTransform( tar.transform, db.m_Root.name );
            if ( t_root == null )
            {
                t_root = HardFindGameObject(tar.transform, "body_def" ).transform;
            }
            dbNew.CheckParentConsistency( t_root );

            if ( dbNew.m_Exclusions != null )
                if ( dbNew.m_Exclusions.Count > 0 )
                    dbNew.m_Exclusions[0].transform = HardFindTransform( tar.transform, dbNew.m_Exclusions[0].transform.name );

            DestroyImmediate( db );
        }

        if ( HardFindGameObject( tar.transform, "non_affected_joints" ) != null )
        {
            CollectionableRabbitBehaviour crb = CollectionableRabbitBehaviour.GetInstance();
            crb.non_affected_joints[0]._joint = HardFindTransform( tar.transform, "Bip001 Ponytail11" );
            crb.non_affected_joints[1]._joint = HardFindTransform( tar.transform, "Bip001 Ponytail12" );
            crb.non_affected_joints[2]._joint = HardFindTransform( tar.transform, "Bip001 Hair16" );
            crb.non_affected_joints[3]._joint = HardFindTransform( tar.transform, "Bip001 Hair13" );
            crb.non_affected_joints[4]._joint = HardFindTransform( tar.transform, "Bip001 Hair4" );
            crb.non_affected_joints[5]._joint = HardFindTransform( tar.transform, "Bip001 Hair8" );
            crb.non_affected_joints[6]._joint = HardFindTransform( tar.transform, "Bip001 Hair26" );
            crb.non_affected_joints[7]._joint = HardFindTransform( tar.transform, "Bip001 Hair31" );
            crb.non_affected_joints[8]._joint = HardFindTransform( tar.transform, "Bip001 Hair21" );
            crb.non_affected_joints[9]._joint = HardFindTransform( tar.transform, "Bip001 Ponytail11" );
            crb.non_affected_joints[10]._joint = HardFindTransform( tar.transform, "Bip001 Ponytail12" );
            Transform nonAffectNew = HardFindTransform( tar.transform, "non_affected_joints" ); 
            nonAffectNew.ExCopyFrom( crb.gameObject.transform );
        }
#endif
    }


    private Transform HardFindTransform( Transform parent, string name )
    {
        GameObject go = HardFindGameObject( parent, name );
        return go != null ? go.transform : null;
    }

    private GameObject HardFindGameObject( Transform parent, string name )
    {
        if ( parent.name == name )
        {
            return parent.gameObject;
        }

        foreach ( Transform child in parent )
        {
            GameObject r = HardFindGameObject( child, name );
            if ( r != null )
            {
                return r;
            }
        }

        return null;
    }
}
