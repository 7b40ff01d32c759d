/*
 * Builds Spine equipment attachments and hands them to a target visual component. Equip takes a
 * hook and finds its slot in the skeleton data. It clones the hook's template attachment remapped
 * to the hook's sprite, caching the clone per hook, and passes it to the target. It then has the
 * target optimize its skin. Update equips the first hook when F is pressed.
 */
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using Spine.Unity.Examples;
using Spine;
using UnityEngine;

namespace SydaTia.Game
{
    public class EquipSystem : MonoBehaviour, IHasSkeletonDataAsset
    {
        SkeletonDataAsset IHasSkeletonDataAsset.SkeletonDataAsset { get { return this.skeletonDataAsset; } }

        #region Inspector
        public SkeletonDataAsset skeletonDataAsset;
        public Material sourceMaterial;

        public enum EquipType
        {
            Gun = 0,
            Goggles = 1
        }

        /// <summary>
        /// Each entry names a slot, a template skin and an attachment in it, and the sprite to
        /// remap onto the clone.
        /// </summary>
        [System.Serializable]
        public class EquipHook
        {
            [SpineSlot]
            public string slot;
            [SpineSkin]
            public string templateSkin;
            [SpineAttachment(true, false, false, "", "", "templateSkin")]
            public string templateAttachment;
            public Sprite sprite;
        }

        public List<EquipHook> equippables = new List<EquipHook>();
        public bool applyPMA = true;
        public EquipVisualComponent target;

        /// <summary>
        /// Keyed by hook reference, so changing a hook's sprite after its first Equip keeps
        /// returning the old clone; nothing here removes entries.
        /// </summary>
        public Dictionary<EquipHook, Attachment> cachedAttachments = new Dictionary<EquipHook, Attachment>();
        #endregion

        /// <summary>
        /// index must be a valid position in equippables, or the list indexer throws.
        /// </summary>
        public void Equip(int index)
        {
            var hook = equippables[index];

            var targetSlotIndex = this.skeletonDataAsset.GetSkeletonData(true).FindSlotIndex(hook.slot);
            var newAttachment = GenerateAttachmentFromEquipAsset(hook, targetSlotIndex, hook.templateSkin, hook.templateAttachment);
            target.Equip(targetSlotIndex, hook.templateAttachment, newAttachment);

            Done();
        }

        Attachment GenerateAttachmentFromEquipAsset(EquipHook asset, int slotIndex, string templateSkinName, string templateAttachmentName)
        {
            Attachment attachment; cachedAttachments.TryGetValue(asset, out attachment);
            // TryGetValue leaves attachment null on a miss, so only the first request per hook
            // clones from the template.
            if (attachment == null)
            {
                // Precondition: the hook's template skin must exist in the skeleton data.
                var templateSkin = this.skeletonDataAsset.GetSkeletonData(true).FindSkin(templateSkinName);
                var templateAttachment = templateSkin.GetAttachment(slotIndex, templateAttachmentName);
                attachment = templateAttachment.GetRemappedClone(asset.sprite, sourceMaterial, premultiplyAlpha: applyPMA);
                cachedAttachments.Add(asset, attachment);
            }
            return attachment;
        }

        public void Done()
        {
            target.OptimizeSkin();
        }

        private void Update()
        {
            // Needs at least one entry in equippables.
            if (Input.GetKeyDown(KeyCode.F))
                Equip(0);
        }
    }
}
