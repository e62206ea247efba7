/*
 * Gives named, offset-based access to the fields of native records for media labels, attribute
 * values, string info, sound-file caches, mail settings, parameter files and play sets, all as
 * static helpers on Module1. Each getter or setter reads or writes a fixed byte offset in the
 * record its pointer names, so callers must pass a pointer to a record of that type with that
 * exact layout. Copy and assign helpers move plain fields by direct assignment, hand string, list
 * and lock members to separate routines, and return the destination for chaining. Destroy helpers
 * share one shape: run the type's cleanup routine, then free the block with its byte size when bit
 * 0 of flags is set.
 */
using std;

using NativeText;
using AudioAnalyzer;
using Media;
using NMedia;
using SendMailEnvironment;

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the int at offset 88 of the label record, beside the intro, fade and roll fields that
    /// the setters below write at offsets 44 through 80.
    /// </summary>
    internal static unsafe int GetLabelTimeOffset(FONO_LABEL_INFO* self) { int result = *(int*)((byte*)self + 88); return result; }

    /// <summary>
    /// Intro time, span and delay sit in three adjacent ints at 72, 76 and 80; each setter returns
    /// the value it stored, so a call can be used as an expression.
    /// </summary>
    internal static unsafe int SetIntroLabelTime(FONO_LABEL_INFO* self, int intro1) { *(int*)((byte*)self + 72) = intro1; int result = intro1; return result; }

    internal static unsafe int SetIntroLabelSpan(FONO_LABEL_INFO* self, int intro2) { *(int*)((byte*)self + 76) = intro2; int result = intro2; return result; }

    internal static unsafe int SetIntroLabelDelay(FONO_LABEL_INFO* self, int intro3) { *(int*)((byte*)self + 80) = intro3; int result = intro3; return result; }

    /// <summary>
    /// Sets only the intro time and zeroes span and delay, so ResetIntroTimings(label, 1500) leaves
    /// 1500, 0 and 0 at offsets 72, 76 and 80, whatever earlier span or delay calls wrote.
    /// </summary>
    internal static unsafe int ResetIntroTimings(FONO_LABEL_INFO* self, int intro)
    {
        *(int*)((byte*)self + 80) = 0; *(int*)((byte*)self + 76) = 0; *(int*)((byte*)self + 72) = intro; int result = intro; return result;
    }

    /// <summary>
    /// Outro time goes to offset 52, between fade-out at 48 and the fade-in type at 56, and is
    /// stored as given with no clamp.
    /// </summary>
    internal static unsafe int SetOutroTime(FONO_LABEL_INFO* self, int outro) { *(int*)((byte*)self + 52) = outro; int result = outro; return result; }

    internal static unsafe int SetRollInClamped(FONO_LABEL_INFO* self, int roll_in)
    {
        // Negative roll-in values become zero while zero and positive values pass through, so -250
        // stores 0 and 300 stores 300; the return value is the clamped figure, not the argument.
        // Roll-out at offset 44 has no such clamp.
        int clamped; if (0 > roll_in) clamped = 0; else clamped = roll_in; *(int*)((byte*)self + 64) = clamped; int result = clamped; return result;
    }

    internal static unsafe int SetRollOutTime(FONO_LABEL_INFO* self, int roll_out) { *(int*)((byte*)self + 44) = roll_out; int result = roll_out; return result; }

    /// <summary>
    /// Fade-in and fade-out times sit at 68 and 48 and their types at 56 and 60; all four setters
    /// store the int unchanged and return it.
    /// </summary>
    internal static unsafe int SetFadeInTime(FONO_LABEL_INFO* self, int fade_in) { *(int*)((byte*)self + 68) = fade_in; int result = fade_in; return result; }

    internal static unsafe int SetFadeOutTime(FONO_LABEL_INFO* self, int fade_out) { *(int*)((byte*)self + 48) = fade_out; int result = fade_out; return result; }

    internal static unsafe int SetFadeInType(FONO_LABEL_INFO* self, int fade_in_typ) { *(int*)((byte*)self + 56) = fade_in_typ; int result = fade_in_typ; return result; }

    internal static unsafe int SetFadeOutType(FONO_LABEL_INFO* self, int fade_out_typ) { *(int*)((byte*)self + 60) = fade_out_typ; int result = fade_out_typ; return result; }

    /// <summary>
    /// Casts both records to HandleSource and passes them to pth with self first, then returns self
    /// for chaining; CopyMediaPacket does the same with BufferSource and ptf.
    /// </summary>
    internal static unsafe amu* CopyMediaUnit(amu* self, amu* other) { pth((HandleSource*)self, (HandleSource*)other); return self; }

    internal static unsafe amp* CopyMediaPacket(amp* self, amp* other) { ptf((BufferSource*)self, (BufferSource*)other); return self; }

    /// <summary>
    /// Each of the three Clear helpers forwards to one routine with the record recast to arp,
    /// HandleSource or BufferSource, so the record must begin with that layout.
    /// </summary>
    internal static unsafe void ClearAnsBuffer(ans* self) { sqd((arp*)self); }

    internal static unsafe void ClearMediaUnit(amu* self) { ptg((HandleSource*)self); }

    internal static unsafe void ClearMediaPacket(amp* self) { pte((BufferSource*)self); }

    /// <summary>
    /// The attribute value's name is a UStr at offset 28. The W pair reads through GetStringData
    /// and writes through mzy, and the A pair uses GetStringBase and AssignUnicodeString on the
    /// same field, so both views share one stored string.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetAttribValueNameW(PH_ATTRIB_VAL* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 28)); return result; }

    internal static unsafe void SetAttribValueNameW(PH_ATTRIB_VAL* self, NativeText.AtlStringData* name_w) { mzy((UStr*)((byte*)self + 28), name_w); }

    internal static unsafe NativeText.NativeBlockKt* GetAttribValueNameA(PH_ATTRIB_VAL* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)((byte*)self + 28)); return result; }

    internal static unsafe void SetAttribValueNameA(PH_ATTRIB_VAL* self, NativeText.NativeBlockKt* name_a) { AssignUnicodeString((UStr*)((byte*)self + 28), name_a); }

    /// <summary>
    /// Copies id (12), position (16), order (20), the name string (28) and packet id (24) from el
    /// into self, leaving bytes 0 to 11 of self as they were, and returns self.
    /// </summary>
    internal static unsafe PH_ATTRIB_VAL* CopyAttribValue(PH_ATTRIB_VAL* self, PH_ATTRIB_VAL* el)
    {
        *(int*)((byte*)self + 20) = *(int*)((byte*)el + 20); *(int*)((byte*)self + 12) = *(int*)((byte*)el + 12); *(int*)((byte*)self + 16) = *(int*)((byte*)el + 16); CopyUnicodeString((UStr*)((byte*)self + 28), (UStr*)((byte*)el + 28)); *(int*)((byte*)self + 24) = *(int*)((byte*)el + 24); PH_ATTRIB_VAL* result = self; return result;
    }

    internal static unsafe int GetAttribOrder(PH_ATTRIB_VAL* self) { int result = *(int*)((byte*)self + 20); return result; }

    internal static unsafe void SetAttribOrder(PH_ATTRIB_VAL* self, int order) { *(int*)((byte*)self + 20) = order; }

    /// <summary>
    /// Packet id is kept as an int and reinterpreted as uint on the way in and out, so every bit
    /// pattern survives: SetAttribPacketId(v, 4000000000) stores a negative int and
    /// GetAttribPacketId returns 4000000000 again.
    /// </summary>
    internal static unsafe uint GetAttribPacketId(PH_ATTRIB_VAL* self) { uint result = (uint)*(int*)((byte*)self + 24); return result; }

    internal static unsafe void SetAttribPacketId(PH_ATTRIB_VAL* self, uint packet_id) { *(int*)((byte*)self + 24) = (int)packet_id; }

    /// <summary>
    /// The id at 12 uses the same int-to-uint reinterpretation as the packet id; the position at 16
    /// is a plain signed int.
    /// </summary>
    internal static unsafe uint GetAttribId(PH_ATTRIB_VAL* self) { uint result = (uint)*(int*)((byte*)self + 12); return result; }

    internal static unsafe int GetAttribPosition(PH_ATTRIB_VAL* self) { int result = *(int*)((byte*)self + 16); return result; }

    internal static unsafe void SetAttribId(PH_ATTRIB_VAL* self, uint new_id) { *(int*)((byte*)self + 12) = (int)new_id; }

    internal static unsafe void SetAttribPosition(PH_ATTRIB_VAL* self, int pos) { *(int*)((byte*)self + 16) = pos; }

    internal static unsafe void ClearElementList(NativeBlockAnt* self) { yvq((CList2ElBs*)self); }

    /// <summary>
    /// The Assign and Clone bodies are identical: both pass self and other to ywe and return self.
    /// The same holds for the element queue and PlayXSetNodes pairs below.
    /// </summary>
    internal static unsafe NativeBlockAnt* AssignElementList(NativeBlockAnt* self, NativeBlockAnt* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); NativeBlockAnt* result = self; return result; }

    internal static unsafe NativeBlockAnt* CloneElementList(NativeBlockAnt* self, NativeBlockAnt* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); NativeBlockAnt* result = self; return result; }

    /// <summary>
    /// Runs ogy on the value, then frees its 36 bytes only when bit 0 of flags is set. The returned
    /// address equals self either way, so after a freeing call it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyAttribValue(PH_ATTRIB_VAL* self, uint flags) { ogy(self); if ((flags & 1u) != 0u) delete(self, 36u); void* result = self; return result; }

    /// <summary>
    /// The list is cleared through ClearElementList before the optional 12-byte free, so yvq runs
    /// whether or not the block itself is released.
    /// </summary>
    internal static unsafe void* DestroyElementList(NativeBlockAnt* self, uint flags) { ClearElementList(self); if ((flags & 1u) != 0u) delete(self, 12u); void* result = self; return result; }

    /// <summary>
    /// Attribute names live at offset 33, an unaligned position, so this record is byte-packed; the
    /// W and A accessors read and write the same UStr.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetAttribNameW(PH_ATTRIB* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 33)); return result; }

    internal static unsafe void SetAttribNameW(PH_ATTRIB* self, NativeText.AtlStringData* name_w) { mzy((UStr*)((byte*)self + 33), name_w); }

    internal static unsafe NativeText.NativeBlockKt* GetAttribNameA(PH_ATTRIB* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)((byte*)self + 33)); return result; }

    internal static unsafe void SetAttribNameA(PH_ATTRIB* self, NativeText.NativeBlockKt* name_a) { AssignUnicodeString((UStr*)((byte*)self + 33), name_a); }

    internal static unsafe void ClearElementQueue(NativeBlockAnu* self) { yvq((CList2ElBs*)self); }

    internal static unsafe NativeBlockAnu* AssignElementQueue(NativeBlockAnu* self, NativeBlockAnu* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); NativeBlockAnu* result = self; return result; }

    internal static unsafe NativeBlockAnu* CloneElementQueue(NativeBlockAnu* self, NativeBlockAnu* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); NativeBlockAnu* result = self; return result; }

    /// <summary>
    /// Runs ohm, then frees 41 bytes when bit 0 of flags is set, returning self either way.
    /// </summary>
    internal static unsafe void* DestroyAttrib(PH_ATTRIB* self, uint flags) { ohm(self); if ((flags & 1u) != 0u) delete(self, 41u); void* result = self; return result; }

    /// <summary>
    /// Skips the first four bytes and clears the CList2Base that starts at offset 4 through yvu.
    /// ClearAttribs reaches the same code by casting PH_ATTRIBS to NativeBlockAnw.
    /// </summary>
    internal static unsafe void ClearBaseList(PhAttributeValueList* self) { yvu((CList2Base*)((byte*)self + 4)); }

    internal static unsafe void* DestroyElementQueue(NativeBlockAnu* self, uint flags) { ClearElementQueue(self); if ((flags & 1u) != 0u) delete(self, 12u); void* result = self; return result; }

    internal static unsafe void ClearBaseListEx(NativeBlockAnw* self) { yvu((CList2Base*)((byte*)self + 4)); }

    internal static unsafe void ClearAttribs(PH_ATTRIBS* self) { ClearBaseListEx((NativeBlockAnw*)self); }

    /// <summary>
    /// Copies the two 8-byte values at 0 and 8 and the byte at 16 field by field; no string or lock
    /// member is involved, so this is a plain value copy.
    /// </summary>
    internal static unsafe CRotationDateLimit* CopyRotationDateLimit(CRotationDateLimit* self, CRotationDateLimit* other)
    {
        *(long*)self = *(long*)other; *(long*)((byte*)self + 8) = *(long*)((byte*)other + 8); *(byte*)((byte*)self + 16) = *(byte*)((byte*)other + 16); CRotationDateLimit* result = self; return result;
    }

    /// <summary>
    /// FONO_STRING_INFO holds three UStr fields: album at 0, title at 8 and comment at 16. Each has
    /// W and A accessors on the same storage, plus a Buffer getter that returns the raw UStr
    /// pointer for callers that work on the string directly.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetTitleW(FONO_STRING_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 8)); return result; }

    internal static unsafe void SetTitleW(FONO_STRING_INFO* self, NativeText.AtlStringData* name_w) { mzy((UStr*)((byte*)self + 8), name_w); }

    internal static unsafe NativeText.NativeBlockKt* GetTitleA(FONO_STRING_INFO* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)((byte*)self + 8)); return result; }

    internal static unsafe void SetTitleA(FONO_STRING_INFO* self, NativeText.NativeBlockKt* name_a) { AssignUnicodeString((UStr*)((byte*)self + 8), name_a); }

    internal static unsafe UStr* GetTitleBuffer(FONO_STRING_INFO* self) { UStr* result = (UStr*)((byte*)self + 8); return result; }

    /// <summary>
    /// Same body as GetTitleW: returns the string data of the title at offset 8.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetTitleWide(FONO_STRING_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 8)); return result; }

    internal static unsafe NativeText.AtlStringData* GetAlbumW(FONO_STRING_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)self); return result; }

    internal static unsafe void SetAlbumW(FONO_STRING_INFO* self, NativeText.AtlStringData* album_w) { mzy((UStr*)self, album_w); }

    internal static unsafe NativeText.NativeBlockKt* GetAlbumA(FONO_STRING_INFO* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)self); return result; }

    internal static unsafe void SetAlbumA(FONO_STRING_INFO* self, NativeText.NativeBlockKt* album_a) { AssignUnicodeString((UStr*)self, album_a); }

    internal static unsafe UStr* GetAlbumBuffer(FONO_STRING_INFO* self) { UStr* result = (UStr*)self; return result; }

    internal static unsafe NativeText.AtlStringData* GetCommentW(FONO_STRING_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 16)); return result; }

    internal static unsafe void SetCommentW(FONO_STRING_INFO* self, NativeText.AtlStringData* comment_w) { mzy((UStr*)((byte*)self + 16), comment_w); }

    internal static unsafe NativeText.NativeBlockKt* GetCommentA(FONO_STRING_INFO* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)((byte*)self + 16)); return result; }

    internal static unsafe void SetCommentA(FONO_STRING_INFO* self, NativeText.NativeBlockKt* comment_a) { AssignUnicodeString((UStr*)((byte*)self + 16), comment_a); }

    internal static unsafe UStr* GetCommentBuffer(FONO_STRING_INFO* self) { UStr* result = (UStr*)((byte*)self + 16); return result; }

    internal static unsafe void ClearStringW(CStringW_CI* self) { ypl((NativeText.AtlStringData*)self); }

    /// <summary>
    /// Runs zac, then frees 213 bytes when bit 0 of flags is set, returning self either way.
    /// </summary>
    internal static unsafe void* DestroyRotatorInfo(FONO_ROTATOR_INFO* self, uint flags) { zac(self); if ((flags & 1u) != 0u) delete(self, 213u); void* result = self; return result; }

    /// <summary>
    /// Fills the caller's timeCode rather than creating one. yrm turns each Media.Position_t at
    /// offsets 4 and 20 into a value, the two values are added, and ywf writes the sum into
    /// timeCode, which is returned. If yrm yields 90 and 30, ywf receives 120.
    /// </summary>
    internal static unsafe TIME_CODE* GetVideoTotalTime(FONO_VIDEO_INFO* self, TIME_CODE* timeCode) { ywf(timeCode, yrm((Media.Position_t*)((byte*)self + 4)) + yrm((Media.Position_t*)((byte*)self + 20))); TIME_CODE* result = timeCode; return result; }

    /// <summary>
    /// Frees 92 bytes after yzy when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyVideoInfo(FONO_VIDEO_INFO* self, uint flags) { yzy(self); if ((flags & 1u) != 0u) delete(self, 92u); void* result = self; return result; }

    /// <summary>
    /// The file name UStr sits at offset 645 of FONO_INFO; GetFileNameWide below has the same body
    /// as GetFileNameW.
    /// </summary>
    internal static unsafe NativeText.AtlStringData* GetFileNameW(FONO_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 645)); return result; }

    internal static unsafe void SetFileNameW(FONO_INFO* self, NativeText.AtlStringData* name_w) { mzy((UStr*)((byte*)self + 645), name_w); }

    internal static unsafe NativeText.NativeBlockKt* GetFileNameA(FONO_INFO* self) { NativeText.NativeBlockKt* result = GetStringBase((UStr*)((byte*)self + 645)); return result; }

    internal static unsafe void SetFileNameA(FONO_INFO* self, NativeText.NativeBlockKt* name_a) { AssignUnicodeString((UStr*)((byte*)self + 645), name_a); }

    internal static unsafe NativeText.AtlStringData* GetFileNameWide(FONO_INFO* self) { NativeText.AtlStringData* result = GetStringData((UStr*)((byte*)self + 645)); return result; }

    /// <summary>
    /// Treats the original-info record as a FONO_INFO and clears it with yxv, so FONO_INFO_ORIGINAL
    /// must begin with the FONO_INFO layout. DestroyOriginalInfo then frees 713 bytes if bit 0 of
    /// flags is set.
    /// </summary>
    internal static unsafe void ClearOriginalInfo(FONO_INFO_ORIGINAL* self) { yxv((FONO_INFO*)self); }

    internal static unsafe void* DestroyOriginalInfo(FONO_INFO_ORIGINAL* self, uint flags) { ClearOriginalInfo(self); if ((flags & 1u) != 0u) delete(self, 713u); void* result = self; return result; }

    /// <summary>
    /// Zeroes the two ints at offsets 0 and 4 and returns the same pointer; ResetAoe does the same
    /// to a ContainerCore.
    /// </summary>
    internal static unsafe adb* ResetAdb(adb* self) { *(int*)self = 0; *(int*)((byte*)self + 4) = 0; return self; }

    internal static unsafe ContainerCore* ResetAoe(ContainerCore* self) { *(int*)self = 0; *(int*)((byte*)self + 4) = 0; return self; }

    /// <summary>
    /// Each of these four forwards the record, recast, to a single routine and does nothing else.
    /// </summary>
    internal static unsafe void ClearAof(aof* self) { yxa((ara*)self); }

    internal static unsafe void ClearAog(aog* self) { sqa((aqz*)self); }

    internal static unsafe void ClearAoh(aoh* self) { spz((aqy*)self); }

    internal static unsafe void ClearAoi(aoi* self) { spy((aqx*)self); }

    /// <summary>
    /// Copies the four ints at offsets 0 to 12 by value and passes the CRIT_SEC at 16 to ypj, so
    /// the lock member goes through its own routine rather than a byte copy. AssignCritSecPair
    /// differs only in using ywh for that member.
    /// </summary>
    internal static unsafe NativeBlockAnh* CopyCritSecPair(NativeBlockAnh* self, NativeBlockAnh* other) { *(int*)self = *(int*)other; *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4); *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8); *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12); ypj((CRIT_SEC*)((byte*)self + 16), (CRIT_SEC*)((byte*)other + 16)); return self; }

    internal static unsafe NativeBlockAnh* AssignCritSecPair(NativeBlockAnh* self, NativeBlockAnh* other) { *(int*)self = *(int*)other; *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4); *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8); *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12); ywh((CRIT_SEC*)((byte*)self + 16), (CRIT_SEC*)((byte*)other + 16)); NativeBlockAnh* result = self; return result; }

    /// <summary>
    /// CSoundFileCache starts with the NativeBlockAnh layout. Clearing goes through pop, the Copy
    /// and Clone helpers use CopyCritSecPair, and both Assign helpers use AssignCritSecPair.
    /// </summary>
    internal static unsafe void ClearSoundFileCache(CSoundFileCache* self) { pop((NativeBlockAnh*)self); }

    internal static unsafe CSoundFileCache* CopySoundFileCache(CSoundFileCache* self, CSoundFileCache* other) { CopyCritSecPair((NativeBlockAnh*)self, (NativeBlockAnh*)other); return self; }

    internal static unsafe CSoundFileCache* CloneSoundFileCache(CSoundFileCache* self, CSoundFileCache* other) { CopyCritSecPair((NativeBlockAnh*)self, (NativeBlockAnh*)other); return self; }

    internal static unsafe CSoundFileCache* AssignSoundFileCache(CSoundFileCache* self, CSoundFileCache* other) { AssignCritSecPair((NativeBlockAnh*)self, (NativeBlockAnh*)other); CSoundFileCache* result = self; return result; }

    internal static unsafe CSoundFileCache* AssignSoundFileCacheAlt(CSoundFileCache* self, CSoundFileCache* other) { AssignCritSecPair((NativeBlockAnh*)self, (NativeBlockAnh*)other); CSoundFileCache* result = self; return result; }

    /// <summary>
    /// The handle at 0, the DIGI_WAVE pointer at 4 and the ISoundFile pointer at 8 are each read as
    /// a 4-byte int and cast, so this layout holds its pointers in 32 bits.
    /// </summary>
    internal static unsafe DIGI_WAVE* GetSoundFileDigiWave(CSoundFileRef* self) { DIGI_WAVE* result = (DIGI_WAVE*)*(int*)((byte*)self + 4); return result; }

    internal static unsafe ISoundFile* GetSoundFileInterface(CSoundFileRef* self) { ISoundFile* result = (ISoundFile*)*(int*)((byte*)self + 8); return result; }

    internal static unsafe uint GetSoundFileHandle(CSoundFileRef* self) { uint result = (uint)*(int*)self; return result; }

    /// <summary>
    /// AqResults is treated as an AokHolder throughout. Init and assign both call ywy, with one
    /// argument for init and two for assign, while the copy and clone helpers use aayg, aayf and
    /// ywx.
    /// </summary>
    internal static unsafe AqResults* InitAqResults(AqResults* self) { ywy((AokHolder*)self); return self; }

    internal static unsafe void ClearAqResults(AqResults* self) { ClearAok((AokHolder*)self); }

    internal static unsafe AqResults* CopyAqResults(AqResults* self, AqResults* other) { aayg((AokHolder*)self, (AokHolder*)other); return self; }

    internal static unsafe AqResults* AssignAqResults(AqResults* self, AqResults* other) { ywy((AokHolder*)self, (AokHolder*)other); return self; }

    internal static unsafe AqResults* CopyAqResultsFields(AqResults* self, AqResults* other) { aayf((AokHolder*)self, (AokHolder*)other); AqResults* result = self; return result; }

    internal static unsafe AqResults* CloneAqResultsFields(AqResults* self, AqResults* other) { ywx((AokHolder*)self, (AokHolder*)other); AqResults* result = self; return result; }

    /// <summary>
    /// Clearing passes through one more cast, from AokHolder to AqoHolder, before calling ywz.
    /// </summary>
    internal static unsafe void ClearAok(AokHolder* self) { ywz((AqoHolder*)self); }

    /// <summary>
    /// Passes attrName and the string at offset 0 of the property, reached by casting self, to ndw
    /// and returns its result; the strings at offsets 4 and 8 are not consulted.
    /// </summary>
    internal static unsafe bool HasUserAttrib(UserAttribProp* self, NativeText.NativeBlockKt* attrName) { bool result = ndw(attrName, (NativeText.NativeBlockKt*)self); return result; }

    internal static unsafe DefaultUserAttrs* InitDefaultUserAttrs(DefaultUserAttrs* self) { pob((AttribVector*)self); return self; }

    internal static unsafe void ClearDefaultUserAttrs(DefaultUserAttrs* self) { VectorClear((AttribVector*)self); }

    /// <summary>
    /// Returns at once when self and item are the same record, so okl never receives aliased
    /// arguments; otherwise okl runs and self is returned.
    /// </summary>
    internal static unsafe DefaultUserAttrs* AssignDefaultUserAttrs(DefaultUserAttrs* self, DefaultUserAttrs* item)
    {
        DefaultUserAttrs* result; if (self == item) result = self; else { okl(self, item); result = self; } return result;
    }

    internal static unsafe AttribVector* AsBaseAttrs(DefaultUserAttrs* self) { AttribVector* result = (AttribVector*)self; return result; }

    /// <summary>
    /// DefaultUserAttrs is used as an AttribVector at offset 0. Adding pushes attrProp through
    /// VectorPushBack, and the count narrows the result of VectorSize to int.
    /// </summary>
    internal static unsafe void AddUserAttrib(DefaultUserAttrs* self, UserAttribProp* attrProp) { VectorPushBack((AttribVector*)self, attrProp); }

    internal static unsafe int GetUserAttribCount(DefaultUserAttrs* self) { int result = (int)VectorSize((AttribVector*)self); return result; }

    /// <summary>
    /// Copies the three strings at 0, 4 and 8 with ypp, then the five ints from 12 to 28 by value,
    /// and returns self.
    /// </summary>
    internal static unsafe UserAttribProp* CopyUserAttribProp(UserAttribProp* self, UserAttribProp* other)
    {
        ypp((NativeText.NativeBlockKt*)self, (NativeText.NativeBlockKt*)other); ypp((NativeText.NativeBlockKt*)((byte*)self + 4), (NativeText.NativeBlockKt*)((byte*)other + 4)); ypp((NativeText.NativeBlockKt*)((byte*)self + 8), (NativeText.NativeBlockKt*)((byte*)other + 8)); *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12); *(int*)((byte*)self + 16) = *(int*)((byte*)other + 16); *(int*)((byte*)self + 20) = *(int*)((byte*)other + 20); *(int*)((byte*)self + 24) = *(int*)((byte*)other + 24); *(int*)((byte*)self + 28) = *(int*)((byte*)other + 28); UserAttribProp* result = self; return result;
    }

    /// <summary>
    /// Copies an int at 0 and two floats at 4 and 8 by value.
    /// </summary>
    internal static unsafe AudioNormalizeInfo* CopyAudioNormalizeInfo(AudioNormalizeInfo* self, AudioNormalizeInfo* other) { *(int*)self = *(int*)other; *(float*)((byte*)self + 4) = *(float*)((byte*)other + 4); *(float*)((byte*)self + 8) = *(float*)((byte*)other + 8); AudioNormalizeInfo* result = self; return result; }

    /// <summary>
    /// Resets through yzd, passing NORMALIZE.DIRECTION.UP as the direction argument.
    /// </summary>
    internal static unsafe void ResetAudioNormalizeEx(AudioNormalizeInfoEx* self) { yzd(self, NORMALIZE.DIRECTION.UP); }

    internal static unsafe SmtpSettings* CopySmtpSettings(SmtpSettings* self, SmtpSettings* other)
    {
        // Strings at 0, 12, 16, 20 and 24 are copied through ypk, and the int at 4 and the bytes
        // at 8 and 28 by value. CloneSmtpSettings below has the same body.
        ypk((NativeText.AtlStringData*)self, (NativeText.AtlStringData*)other); *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4); *(byte*)((byte*)self + 8) = *(byte*)((byte*)other + 8); ypk((NativeText.AtlStringData*)((byte*)self + 12), (NativeText.AtlStringData*)((byte*)other + 12)); ypk((NativeText.AtlStringData*)((byte*)self + 16), (NativeText.AtlStringData*)((byte*)other + 16)); ypk((NativeText.AtlStringData*)((byte*)self + 20), (NativeText.AtlStringData*)((byte*)other + 20)); ypk((NativeText.AtlStringData*)((byte*)self + 24), (NativeText.AtlStringData*)((byte*)other + 24)); *(byte*)((byte*)self + 28) = *(byte*)((byte*)other + 28); SmtpSettings* result = self; return result;
    }

    internal static unsafe SmtpSettings* CloneSmtpSettings(SmtpSettings* self, SmtpSettings* other)
    {
        ypk((NativeText.AtlStringData*)self, (NativeText.AtlStringData*)other); *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4); *(byte*)((byte*)self + 8) = *(byte*)((byte*)other + 8); ypk((NativeText.AtlStringData*)((byte*)self + 12), (NativeText.AtlStringData*)((byte*)other + 12)); ypk((NativeText.AtlStringData*)((byte*)self + 16), (NativeText.AtlStringData*)((byte*)other + 16)); ypk((NativeText.AtlStringData*)((byte*)self + 20), (NativeText.AtlStringData*)((byte*)other + 20)); ypk((NativeText.AtlStringData*)((byte*)self + 24), (NativeText.AtlStringData*)((byte*)other + 24)); *(byte*)((byte*)self + 28) = *(byte*)((byte*)other + 28); SmtpSettings* result = self; return result;
    }

    /// <summary>
    /// Four strings at offsets 0, 4, 8 and 12 are each copied with ypk; the Clone variant that
    /// follows is identical.
    /// </summary>
    internal static unsafe SmtpEmailContent* CopySmtpEmailContent(SmtpEmailContent* self, SmtpEmailContent* other) { ypk((NativeText.AtlStringData*)self, (NativeText.AtlStringData*)other); ypk((NativeText.AtlStringData*)((byte*)self + 4), (NativeText.AtlStringData*)((byte*)other + 4)); ypk((NativeText.AtlStringData*)((byte*)self + 8), (NativeText.AtlStringData*)((byte*)other + 8)); ypk((NativeText.AtlStringData*)((byte*)self + 12), (NativeText.AtlStringData*)((byte*)other + 12)); SmtpEmailContent* result = self; return result; }

    internal static unsafe SmtpEmailContent* CloneSmtpEmailContent(SmtpEmailContent* self, SmtpEmailContent* other) { ypk((NativeText.AtlStringData*)self, (NativeText.AtlStringData*)other); ypk((NativeText.AtlStringData*)((byte*)self + 4), (NativeText.AtlStringData*)((byte*)other + 4)); ypk((NativeText.AtlStringData*)((byte*)self + 8), (NativeText.AtlStringData*)((byte*)other + 8)); ypk((NativeText.AtlStringData*)((byte*)self + 12), (NativeText.AtlStringData*)((byte*)other + 12)); SmtpEmailContent* result = self; return result; }

    internal static unsafe PARAM_SWP* CopyParamSwp(PARAM_SWP* self, PARAM_SWP* other)
    {
        // Copies five strings at offsets 4 to 20 through ypp and the ints at 24 and 28 by value;
        // the four bytes at offset 0 of self are not written. PARAM_SP and PARAM_SW reuse this by
        // casting, so they must share this layout from offset 4 onward.
        ypp((NativeText.NativeBlockKt*)((byte*)self + 4), (NativeText.NativeBlockKt*)((byte*)other + 4)); ypp((NativeText.NativeBlockKt*)((byte*)self + 8), (NativeText.NativeBlockKt*)((byte*)other + 8)); ypp((NativeText.NativeBlockKt*)((byte*)self + 12), (NativeText.NativeBlockKt*)((byte*)other + 12)); ypp((NativeText.NativeBlockKt*)((byte*)self + 16), (NativeText.NativeBlockKt*)((byte*)other + 16)); ypp((NativeText.NativeBlockKt*)((byte*)self + 20), (NativeText.NativeBlockKt*)((byte*)other + 20)); *(int*)((byte*)self + 24) = *(int*)((byte*)other + 24); *(int*)((byte*)self + 28) = *(int*)((byte*)other + 28); PARAM_SWP* result = self; return result;
    }

    /// <summary>
    /// All three PARAM destroy helpers free 32 bytes when bit 0 of flags is set, but each runs its
    /// own cleanup routine first: old, olj or olo.
    /// </summary>
    internal static unsafe void* DestroyParamSwp(PARAM_SWP* self, uint flags) { old(self); if ((flags & 1u) != 0u) delete(self, 32u); void* result = self; return result; }

    internal static unsafe PARAM_SP* CopyParamSp(PARAM_SP* self, PARAM_SP* other) { CopyParamSwp((PARAM_SWP*)self, (PARAM_SWP*)other); PARAM_SP* result = self; return result; }

    internal static unsafe void* DestroyParamSp(PARAM_SP* self, uint flags) { olj(self); if ((flags & 1u) != 0u) delete(self, 32u); void* result = self; return result; }

    internal static unsafe PARAM_SW* CopyParamSw(PARAM_SW* self, PARAM_SW* other) { CopyParamSwp((PARAM_SWP*)self, (PARAM_SWP*)other); PARAM_SW* result = self; return result; }

    internal static unsafe void* DestroyParamSw(PARAM_SW* self, uint flags) { olo(self); if ((flags & 1u) != 0u) delete(self, 32u); void* result = self; return result; }

    internal static unsafe void ResetBaseParamFile(BASE_PARAM_FILE* self) {  }

    internal static unsafe void ReleaseBaseParamFile(BASE_PARAM_FILE* self) {  }

    internal static unsafe void FinalizeBaseParamFile(BASE_PARAM_FILE* self) {  }

    /// <summary>
    /// Runs yzw, then frees 184 bytes if bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyBaseParamFile(BASE_PARAM_FILE* self, uint flags) { yzw(self); if ((flags & 1u) != 0u) delete(self, 184u); void* result = self; return result; }

    internal static unsafe int LoadLightParamFile(LIGHT_PARAM_FILE* self, sbyte* filename) { int result = 1; return result; }

    internal static unsafe int SaveLightParamFile(LIGHT_PARAM_FILE* self, sbyte* filename) { int result = 1; return result; }

    /// <summary>
    /// Copies only the int at offset 4, so bytes 0 to 3 of self keep their value;
    /// DestroyLightParamFile frees 8 bytes after olz.
    /// </summary>
    internal static unsafe LIGHT_PARAM_FILE* CopyLightParamFile(LIGHT_PARAM_FILE* self, LIGHT_PARAM_FILE* other) { *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4); LIGHT_PARAM_FILE* result = self; return result; }

    internal static unsafe void* DestroyLightParamFile(LIGHT_PARAM_FILE* self, uint flags) { olz(self); if ((flags & 1u) != 0u) delete(self, 8u); void* result = self; return result; }

    /// <summary>
    /// Frees 216 bytes after omg when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroySimpleParamFile(SIMPLE_PARAM_FILE* self, uint flags) { omg(self); if ((flags & 1u) != 0u) delete(self, 216u); void* result = self; return result; }

    /// <summary>
    /// Returns the char pointer that yqu yields for the string at offset 184, the last eight bytes
    /// of the 192-byte block that DestroyWsParamFile frees.
    /// </summary>
    internal static unsafe char* GetWsParamPath(WS_PARAM_FILE* self) { char* result = yqu((NativeText.AtlStringCharBuffer*)((byte*)self + 184)); return result; }

    internal static unsafe void* DestroyWsParamFile(WS_PARAM_FILE* self, uint flags) { yxr(self); if ((flags & 1u) != 0u) delete(self, 192u); void* result = self; return result; }

    /// <summary>
    /// SCH_LIST is copied as a STR2_LIST through ywl; its destroy helper frees 12 bytes after omp.
    /// </summary>
    internal static unsafe SCH_LIST* CopySchList(SCH_LIST* self, SCH_LIST* other) { ywl((STR2_LIST*)self, (STR2_LIST*)other); SCH_LIST* result = self; return result; }

    internal static unsafe void* DestroySchList(SCH_LIST* self, uint flags) { omp(self); if ((flags & 1u) != 0u) delete(self, 12u); void* result = self; return result; }

    /// <summary>
    /// These two forward to pnk and pni, with the record recast to app or apm.
    /// </summary>
    internal static unsafe void ClearApp(CatSyncBase* self) { pnk((app*)self); }

    internal static unsafe void ClearCatSyncInfoMan(CAT_SYNC_INFO_MAN* self) { pni((apm*)self); }

    internal static unsafe void ClearAow(PlayXSetNodes* self) { yvq((CList2ElBs*)self); }

    internal static unsafe PlayXSetNodes* AssignAow(PlayXSetNodes* self, PlayXSetNodes* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); PlayXSetNodes* result = self; return result; }

    internal static unsafe PlayXSetNodes* CloneAow(PlayXSetNodes* self, PlayXSetNodes* other) { ywe((CList2ElBs*)self, (CList2ElBs*)other); PlayXSetNodes* result = self; return result; }

    internal static unsafe PLAY_X_SET_ELEM* CopyPlayXSetElem(PLAY_X_SET_ELEM* self, PLAY_X_SET_ELEM* other)
    {
        // Copies the node list at offset 0, the ints at 12 and 16 and the string at 20 with ypk.
        // CopyPlayXSetElem goes through CloneAow and CloneXSetElem through AssignAow, but both end
        // in ywe, so the two have the same effect.
        CloneAow((PlayXSetNodes*)self, (PlayXSetNodes*)other); *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12); *(int*)((byte*)self + 16) = *(int*)((byte*)other + 16); ypk((NativeText.AtlStringData*)((byte*)self + 20), (NativeText.AtlStringData*)((byte*)other + 20)); PLAY_X_SET_ELEM* result = self; return result;
    }

    internal static unsafe PLAY_X_SET_ELEM* CloneXSetElem(PLAY_X_SET_ELEM* self, PLAY_X_SET_ELEM* other)
    {
        AssignAow((PlayXSetNodes*)self, (PlayXSetNodes*)other); *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12); *(int*)((byte*)self + 16) = *(int*)((byte*)other + 16); ypk((NativeText.AtlStringData*)((byte*)self + 20), (NativeText.AtlStringData*)((byte*)other + 20)); PLAY_X_SET_ELEM* result = self; return result;
    }

    /// <summary>
    /// Runs omy, then frees 24 bytes when bit 0 of flags is set. DestroyAow clears the nodes with
    /// ClearAow before its optional 12-byte free.
    /// </summary>
    internal static unsafe void* DestroyPlayXSetElem(PLAY_X_SET_ELEM* self, uint flags) { omy(self); if ((flags & 1u) != 0u) delete(self, 24u); void* result = self; return result; }

    internal static unsafe void* DestroyAow(PlayXSetNodes* self, uint flags) { ClearAow(self); if ((flags & 1u) != 0u) delete(self, 12u); void* result = self; return result; }

    /// <summary>
    /// Enter and Leave work on the same CRIT_SEC at offset 16, and Enter passes the largest uint
    /// value to yyf as its second argument. Code that holds the list between them must call Leave
    /// on every path after Enter.
    /// </summary>
    internal static unsafe void EnterPlayXSetList(PLAY_X_SET_LIST* self) { yyf((CRIT_SEC*)((byte*)self + 16), 4294967295u); }

    internal static unsafe void LeavePlayXSetList(PLAY_X_SET_LIST* self) { yyg((CRIT_SEC*)((byte*)self + 16)); }

    /// <summary>
    /// Clears the CList2Base at offset 4 and skips the first four bytes, as ClearBaseList does.
    /// </summary>
    internal static unsafe void ClearAox(PlayXSet* self) { yvu((CList2Base*)((byte*)self + 4)); }

    /// <summary>
    /// Copies the list part through aaom and then the CRIT_SEC at 16 through ywh;
    /// DestroyPlayXSetList frees 80 bytes after ong.
    /// </summary>
    internal static unsafe PLAY_X_SET_LIST* CopyPlayXSetList(PLAY_X_SET_LIST* self, PLAY_X_SET_LIST* other) { aaom((PlayXSet*)self, (PlayXSet*)other); ywh((CRIT_SEC*)((byte*)self + 16), (CRIT_SEC*)((byte*)other + 16)); PLAY_X_SET_LIST* result = self; return result; }

    internal static unsafe void* DestroyPlayXSetList(PLAY_X_SET_LIST* self, uint flags) { ong(self); if ((flags & 1u) != 0u) delete(self, 80u); void* result = self; return result; }

    /// <summary>
    /// Tests the single byte at offset 345, where any nonzero value counts as enabled, so 1 and 255
    /// both return true.
    /// </summary>
    internal static unsafe bool IsShParamEnabled(SH_PARAM_FILE* self) { bool result = *(byte*)((byte*)self + 345) != 0; return result; }
}
