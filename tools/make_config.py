#!/usr/bin/env python3
"""Writes StreamingAssets/prefabs/config/item.bytes and compose.bytes in ParseUtil's format
(little-endian; a string is its UTF-8 length as Int32 then the bytes; an array is an Int32
count then its elements; bool and byte are one byte), in SceneModel's field order.
Run from the repository root: python3 tools/make_config.py"""
import os, struct

# (field, kind, default) in the order SceneModel.ParseItemConfig reads them.
FIELDS = [
    ('id', 's', ''), ('type', 'b', 0), ('layer', 'b', 0), ('name', 's', ''), ('model', 's', ''),
    ('scale', 'f', 1.0), ('scriptType', 'b', 0), ('canEat', '?', 0), ('canSit', '?', 0),
    ('sitType', 'b', 0), ('lieType', 'b', 0), ('placeType', 'i', 0), ('placeAttachType', 'i', 0),
    ('placeSortType', 'i', 0), ('canPlaceTypes', 'I', []), ('placeAmount', 'i', 0),
    ('checkDirType', 'b', 0), ('canDrag', '?', 1), ('dragX', 'f', 0.0), ('dragY', 'f', 0.0),
    ('dragAngle', 'i', 0), ('dragEfc', 's', ''), ('dragSound', 'S', []), ('effect', 's', ''),
    ('clickSound', 'S', []), ('quicklyClickSound', 'S', []), ('canHold', '?', 0),
    ('holdX', 'f', 0.0), ('holdY', 'f', 0.0), ('holdAngle', 'i', 0), ('holdFlip', '?', 0),
    ('canPutHead', '?', 0), ('putHeadX', 'f', 0.0), ('putHeadY', 'f', 0.0), ('putHeadAngle', 'i', 0),
    ('hideHair', '?', 0), ('hideTops', '?', 0), ('hidePants', '?', 0), ('hideShoes', '?', 0),
    ('canPutFace', '?', 0), ('putFaceX', 'f', 0.0), ('putFaceY', 'f', 0.0), ('putFaceAngle', 'i', 0),
    ('canPutBody', '?', 0), ('putBodyX', 'f', 0.0), ('putBodyY', 'f', 0.0), ('putBodyAngle', 'i', 0),
    ('canPutHand', '?', 0), ('putHandX', 'f', 0.0), ('putHandY', 'f', 0.0), ('putHandAngle', 'i', 0),
    ('putHandFlip', '?', 0), ('canPutLeg', '?', 0), ('putLegX', 'f', 0.0), ('putLegY', 'f', 0.0),
    ('putLegAngle', 'i', 0), ('canDestroy', '?', 0), ('headId', 'i', 0), ('hairId', 'i', 0),
    ('bodyId', 'i', 0), ('topsId', 'i', 0), ('topsIconId', 'i', 0), ('pantsId', 'i', 0),
    ('shoesId', 'i', 0), ('browId', 'i', 0), ('eyeId', 'i', 0), ('noseId', 'i', 0),
    ('mouthId', 'i', 0), ('featureId', 'i', 0), ('normalAngle', 'i', 0), ('parentAngleTyes', 'I', []),
    ('parentAngles', 'I', []), ('hairColor', 'c', (255, 255, 255)), ('bodyColor', 'c', (255, 255, 255)),
    ('color', 'c', (255, 255, 255)), ('scriptParams', 's', ''), ('createIds', 'S', []),
    ('createAmount', 'i', 0), ('changeId', 's', ''), ('tyreId', 'b', 0), ('state', 'i', 0),
    ('canFlip', '?', 0), ('canBurn', '?', 0), ('forceStand', '?', 0), ('collForceFront', '?', 0),
    ('floatType', 'b', 0), ('floatWaterHeight', 'f', 0.0), ('dontPutOtherScene', '?', 0),
    ('canTouch', '?', 1), ('lockCamera', '?', 0), ('isPoison', '?', 0), ('holdType', 'b', 0),
]

# The content set; fields left out take the defaults above. placeType 1 is a
# normal item, 1024 a character. Box items are characters (only they can be taken out of the box); their index is the number in the id.
FIXED = dict(canDrag=0)
ITEMS = [
    dict(id='101', name='ATM', model='atm', scriptType=52, createIds=['102', '109'], createAmount=3, **FIXED),
    dict(id='102', name='Card', model='card', placeType=1),
    dict(id='103', name='Alarm lamp', model='alertor', scriptType=166, dragSound=['sound_alertor'], **FIXED),
    dict(id='104', name='Card machine', model='bmachine', scriptType=140, placeType=1, scriptParams='143'),
    dict(id='105', name='Card machine screen', model='bmachinedisplayer', scriptType=143, **FIXED),
    dict(id='106', name='Baby', model='baby', type=1, scriptType=123, placeType=1024, topsId=1, headId=1),
    dict(id='107', name='Crib', model='babybed', scriptType=149, lieType=1, canPlaceTypes=[1, 1024], placeAmount=1, **FIXED),
    dict(id='108', name='Baby top 1', model='babyclothing', scriptType=163, placeType=1, topsId=1, topsIconId=1),
    dict(id='109', name='Baby top 2', model='babyclothing', scriptType=163, placeType=1, topsId=2, topsIconId=2),
    dict(id='110', name='Ambulance', model='ambulance', scriptType=153, scriptParams='2,2,4,30', **FIXED),
    dict(id='111', name='Ambulance container', model='ambulancecontainer', scriptType=154, canPlaceTypes=[1, 1024], placeAmount=3, dragSound=['sound_ambulance_lamp'], **FIXED),
    dict(id='112', name='Ambulance lamp button', model='ambulancelamp', scriptType=177, **FIXED),
    dict(id='113', name='Table', model='table', canPlaceTypes=[1], placeAmount=3),
    dict(id='114', name='Cup', model='cup', placeType=1),
    dict(id='115', name='Plant', model='plant', placeType=1),
    dict(id='116', name='Bench', model='bench', canSit=1, sitType=1, **FIXED),
    dict(id='117', name='Medicine', model='medicine', placeType=1, canEat=1),
    dict(id='118', name='Cap', model='cap', placeType=1, canPutHead=1, putHeadY=0.2),
    dict(id='120', name='Ambulance', model='ambulance', scriptType=153, scriptParams='1,16', **FIXED),
    dict(id='character1', name='Doctor', model='adult', type=1, scriptType=1, placeType=1024, topsId=6),
    dict(id='character2', name='Girl', model='adult', type=1, scriptType=1, placeType=1024, scale=0.6),
    dict(id='character3', name='Boy', model='adult', type=1, scriptType=1, placeType=1024, scale=0.6),
    dict(id='character4', name='Kid', model='adult', type=1, scriptType=1, placeType=1024, scale=0.6),
]

COMPOSE = []  # (id1, id2, id3)


def enc(kind, v):
    if kind == 's':
        b = v.encode('utf-8')
        return struct.pack('<i', len(b)) + b
    if kind == 'b':
        return struct.pack('<B', v)
    if kind == '?':
        return struct.pack('<B', 1 if v else 0)
    if kind == 'i':
        return struct.pack('<i', v)
    if kind == 'f':
        return struct.pack('<f', v)
    if kind == 'I':
        return struct.pack('<i', len(v)) + b''.join(struct.pack('<i', x) for x in v)
    if kind == 'S':
        return struct.pack('<i', len(v)) + b''.join(enc('s', x) for x in v)
    if kind == 'c':
        return bytes(v)


def main():
    out = os.path.join('StreamingAssets', 'prefabs', 'config')
    os.makedirs(out, exist_ok=True)
    data = struct.pack('<i', len(ITEMS))
    for item in ITEMS:
        unknown = set(item) - {f[0] for f in FIELDS}
        assert not unknown, unknown
        data += b''.join(enc(k, item.get(n, d)) for n, k, d in FIELDS)
    with open(os.path.join(out, 'item.bytes'), 'wb') as f:
        f.write(data)
    data = struct.pack('<i', len(COMPOSE)) + b''.join(enc('s', x) for row in COMPOSE for x in row)
    with open(os.path.join(out, 'compose.bytes'), 'wb') as f:
        f.write(data)


if __name__ == '__main__':
    main()
