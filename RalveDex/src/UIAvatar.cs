/*
 * Positions and animates an avatar image once, by matching the image's sprite name against an
 * inspector table. A match shifts the object vertically and starts a named SpriteAnimator
 * animation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using RalveDex;
using RalveDex.ItemManager;

public class UIAvatar : MonoBehaviour
{
    //-----------------------
    //----- Inner datas -----

    /// <summary>
    /// Describe datas for an avatar.
    /// </summary>
    [System.Serializable]
    private struct AvatarOffset
    {
        public string spriteName;
        public float yOffset;
        public string animationName;
    }

    //------------------------------
    //----- Editor's variables -----

    [SerializeField] AvatarOffset[] m_AvatarOffsets = new AvatarOffset[ 0 ];

    //------------------------------
    //----- Internal variables -----

    RectTransform m_Transform = null;
    Image m_Image = null;
    SpriteAnimator m_Animator = null;
    /// <summary>
    /// Once true, the avatar is never re-evaluated, even if the sprite changes later.
    /// </summary>
    bool m_AvatarSet = false;


    //-------------------------
    //----- Custom events -----

    void Awake()
    {
        m_Transform = this.GetComponent<RectTransform>();
        m_Image = this.GetComponent<Image>();
        m_Animator = this.GetComponent< SpriteAnimator >();
    }

    void Update()
    {
        // Checked every frame until a sprite is available, since the sprite may be assigned after
        // Awake.
        this.ApplyAvatarOffset();
    }


    //-------------------------
    //----- Custom functions -----

    void ApplyAvatarOffset()
    {
        // Waits for the transform, the image and a sprite before doing anything.
        if( !m_AvatarSet && m_Transform != null && m_Image != null && m_Image.sprite != null )
        {
            int length = m_AvatarOffsets.Length;
            for( int i = 0; i < length; ++i )
            {
                // Sprite names are compared exactly.
                if( m_AvatarOffsets[ i ].spriteName == m_Image.sprite.name )
                {
                    Vector3 pos = m_Transform.position;
                    // The offset is added to the world position. With y = 100 and yOffset = -12,
                    // the avatar ends at y = 88.
                    pos.y += m_AvatarOffsets[ i ].yOffset;

                    // The table entry's animation name is handed straight to the SpriteAnimator
                    // fetched in Awake.
                    m_Animator.Play( m_AvatarOffsets[ i ].animationName );

                    m_Transform.position = pos;
                    m_AvatarSet = true;
                }
            }

            // The flag is set even when no entry matched, so an unlisted sprite keeps its position
            // and the table is scanned only once.
            m_AvatarSet = true;
        }
    }
}
