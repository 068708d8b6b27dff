/*
 * Holds one config row describing an item kind. It has public fields only and no logic, so any
 * check on their values happens where they are read. When an item is saved, only this row's id
 * goes into the save, through ItemArchiveData.PackData. Per-item values such as topsId or
 * bodyColor are kept in ItemArchiveData's own fields, separate from the same-named fields here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.Model
{
    /// <summary>
    /// One row of the item config table; fields in the order SceneModel.ParseItemConfig reads them.
    /// </summary>
    public class ItemData
    {
        /// <summary>
        /// This is the only field of the row that reaches a save, where PackData writes it under
        /// key "1". It is a string, as are the ids in ComposeData rules.
        /// </summary>
        public string id;
        public int type;
        public int layer;
        public string name;
        public string model;
        public float scale;
        /// <summary>
        /// Holds values such as ItemScriptType.BAG (178), which comes from the enum for script
        /// types that Game.Const.ItemScriptTypeConst lacks.
        /// </summary>
        public int scriptType;
        public bool canEat;
        public bool canSit;
        public int sitType;
        public int lieType;
        public int placeType;
        public int placeAttachType;
        public int placeSortType;
        public int[] canPlaceTypes;
        public int placeAmount;
        public int checkDirType;
        public bool canDrag;
        public float dragX;
        public float dragY;
        public int dragAngle;
        public string dragEfc;
        public string[] dragSound;
        public string effect;
        public string[] clickSound;
        public string[] quicklyClickSound;
        public bool canHold;
        public float holdX;
        public float holdY;
        public int holdAngle;
        public bool holdFlip;
        public bool canPutHead;
        public float putHeadX;
        public float putHeadY;
        public int putHeadAngle;
        public bool hideHair;
        public bool hideTops;
        public bool hidePants;
        public bool hideShoes;
        public bool canPutFace;
        public float putFaceX;
        public float putFaceY;
        public int putFaceAngle;
        public bool canPutBody;
        public float putBodyX;
        public float putBodyY;
        public int putBodyAngle;
        public bool canPutHand;
        public float putHandX;
        public float putHandY;
        public int putHandAngle;
        public bool putHandFlip;
        public bool canPutLeg;
        public float putLegX;
        public float putLegY;
        public int putLegAngle;
        public bool canDestroy;
        public int headId;
        public int hairId;
        public int bodyId;
        public int topsId;
        public int topsIconId;
        public int pantsId;
        public int shoesId;
        public int browId;
        public int eyeId;
        public int noseId;
        public int mouthId;
        public int featureId;
        public int normalAngle;
        public int[] parentAngleTyes;
        public int[] parentAngles;
        /// <summary>
        /// Color32 stores each channel as a byte, so every channel of these colours lies in 0-255.
        /// </summary>
        public Color32 hairColor;
        public Color32 bodyColor;
        public Color32 color;
        public string scriptParams;
        public string[] createIds;
        public int createAmount;
        public string changeId;
        public int tyreId;
        public int state;
        public bool canFlip;
        public bool canBurn;
        public bool forceStand;
        public bool collForceFront;
        public int floatType;
        public float floatWaterHeight;
        public bool dontPutOtherScene;
        public bool canTouch;
        public bool lockCamera;
        public bool isPoison;
        public int holdType;
        // Compose rows with this id, attached when the model is queued (null when none).
        public List<ComposeData> composeData;
    }
}
