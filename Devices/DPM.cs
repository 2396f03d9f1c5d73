using CplClient;
using System.Collections.ObjectModel;
using Devices.CPLClientDotNet;

namespace Devices
{
    /// <summary>
    /// Object model for one DPM on a background or keyer. The parent DPM and every nested class
    /// hold the same DID and DeviceState. Parameters are exposed as IProperty lookups by E_PID, and
    /// animation is exposed as Path objects addressed by a transform id plus an index.
    /// </summary>
    public class DPM
    {
        E_DID m_did;
        CplParameters.DeviceState m_state;

        DPMSource m_source;
        DPMTarget m_target;
        DPMAspect m_aspect;
        DPMSkew m_skew;
        DPMPerspective m_perspective;
        DPMPostLocate m_postlocate;
        DPMCrop m_crop;
        DPMStrobe m_strobe;
        DPMFreeze m_freeze;
        DPMInterpolation m_interpolation;
        DPMDropShadow m_dropshadow;
        DPMShadowPath m_shadowpath;
        DPMGlow m_glow;
        DPMGlowPath m_glowpath;
        DPMBlurPath m_blurpath;
        DPMKurlPath m_kurlpath;
        DPMDefocusPath m_defocuspath;
        DPMRecursivePath m_recursivepath;
        DPMSplitMirrorsPath m_splitmirrorspath;
        DPMLighting m_lighting;
        DPMKurl m_kurl;
        DefocusPage m_defocus;
        DPMOutputRecursive m_outputrecursive;
        DPMSplitsMirrors m_splitsmirrors;
        DPMSkewPath m_skewpath;
        DPMCropPath m_croppath;
        DPMCornerPath m_cornerpath;

        OutsideBorder m_outsideBorder;
        CornerPin cornerPin;
        public CornerPin CornerPin
        {
            get { return cornerPin; }
        }

        public DPMSkewPath SkewPath
        {
            get { return m_skewpath; }
        }
        public DPMCropPath CropPath
        {
            get { return m_croppath; }
        }
        public DPMCornerPath CornerPath
        {
            get { return m_cornerpath; }
        }

        public DPMSource Source
        {
            get { return m_source; }
        }
        
        public DPMTarget Target
        {
            get { return m_target; }
        }
        
        public DPMAspect Aspect
        {
            get { return m_aspect; }
        }

        public DPMSkew Skew
        {
            get { return m_skew; }
        }

        public DPMPerspective Perspective
        {
            get { return m_perspective; }
        }

        public DPMPostLocate PostLocate
        {
            get { return m_postlocate; }
        }

        public DPMCrop Crop
        {
            get { return m_crop; }
        }

        public DPMStrobe Strobe
        {
            get { return m_strobe; }
        }

        public DPMInterpolation Interpolation
        {
            get { return m_interpolation; }
        }

        public DPMFreeze Freeze
        {
            get { return m_freeze; }
        }
        public DPMDropShadow DropShadow
        {
            get { return m_dropshadow; }
        }

        public DPMShadowPath ShadowPath
        {
            get { return m_shadowpath; }
        }

        public DPMGlow Glow
        {
            get { return m_glow; }
        }

        public DPMGlowPath GlowPath
        {
            get { return m_glowpath; }
        }

        public DPMBlurPath BlurPath
        {
            get { return m_blurpath; }
        }

        public DPMKurlPath KurlPath
        {
            get { return m_kurlpath; }
        }

        public DPMSplitMirrorsPath SplitMirrorsPath
        {
            get { return m_splitmirrorspath; }
        }
        public OutsideBorder OutsideBorder
        {
            get { return m_outsideBorder; }
        }
        public DPMDefocusPath DefocusPath
        {
            get { return m_defocuspath; }
        }
        public DPMRecursivePath RecursivePath
        {
            get { return m_recursivepath; }
        }

        public DPMLighting Lighting
        {
            get { return m_lighting; }
        }
        public DPMKurl Kurl
        {
            get { return m_kurl; }
        }
        public DefocusPage Defocus
        {
            get { return m_defocus; }
        }
        public DPMOutputRecursive OutputRecursive
        {
            get { return m_outputrecursive; }
        }
        public DPMSplitsMirrors SplitsMirrors
        {
            get { return m_splitsmirrors; }
        }

        #region Parameters
        /// <summary>
        /// Each parameter getter performs a fresh lookup in the shared device state. Callers may
        /// hold the returned IProperty, but the getter itself stores nothing.
        /// </summary>
        public IProperty Size
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_SIZE];
            }
        }
        public IProperty Enable
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE];
            }
        }
        public IProperty EnableInternal
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE_INTERNAL];
            }
        }
        public IProperty EnableFullRoster
        {
            get
            {
                return m_state[E_PID.PID_PCTL_FULL_ROSTER_ENABLE];
            }
        }
        public IProperty EnableGlobalAssign
        {
            get
            {
                return m_state[E_PID.PID_PCTL_ROSTER_REROUTE_ENABLE];
            }
        }
        public IProperty EnableEasyCube
        {
            get
            {
                return m_state[E_PID.PID_PCTL_EASY_CUBE_ENABLE];
            }
        }
        public IProperty EnableFrontVerticalReverse
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE_FRONT_V_REVERSE];
            }
        }
        public IProperty EnableFrontHorizontalReverse
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE_FRONT_H_REVERSE];
            }
        }
        public IProperty EnableBackVerticalReverse
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE_BACK_V_REVERSE];
            }
        }
        public IProperty EnableBackHorizontalReverse
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_ENABLE_BACK_H_REVERSE];
            }
        }
        public IProperty Opacity
        {
            get
            {
                return m_state[E_PID.PID_PCTL_DPM_OPACITY];
            }
        }
        #endregion

        /// <summary>
        /// State is kept by reference and shared with every child object. Every IProperty getter
        /// below indexes it on each access, so values always reflect the current device state and
        /// are never cached here.
        /// </summary>
        internal DPM(METype type, E_DID DID, CplParameters.DeviceState State)
        {
            m_did = DID;
            m_state = State;

            // Source, target, aspect, skew, perspective, post-locate, lighting, the path objects,
            // corner pin and outside border are only created by the two branches. For any other
            // METype they stay null and their getters return null.
            switch (type)
            {
                case METype.Bkgd: CreateBkgdDPM(DID, State); break;
                case METype.Keyer: CreateKeyerDPM(DID, State); break;
            }
            // These members are built for every METype. They only need the DID and the shared
            // state, and do not depend on the background or keyer transform ids.
            m_crop = new DPMCrop(m_did, m_state);
            m_strobe = new DPMStrobe(m_did, m_state);
            m_freeze = new DPMFreeze(m_did, m_state);
            m_interpolation = new DPMInterpolation(m_did, m_state);
            m_dropshadow = new DPMDropShadow(m_did, m_state);
            m_glow = new DPMGlow(m_did, m_state);
            m_kurl = new DPMKurl(m_did, m_state);
            m_defocus = new DefocusPage(m_did, m_state);
            m_outputrecursive = new DPMOutputRecursive(m_did, m_state);
            m_splitsmirrors = new DPMSplitsMirrors(m_did, m_state);
        }

        /// <summary>
        /// Background DPMs use one transform id for the geometry paths (source, target, aspect,
        /// skew, perspective, post-locate) and another for the effect paths. The Path index passed
        /// with each id selects the path within that id.
        /// </summary>
        private void CreateBkgdDPM(E_DID DID, CplParameters.DeviceState State)
        {
            // The unchecked cast lets a constant above int.MaxValue become a negative int and then
            // an E_DID without an overflow error.
            m_source = new DPMSource(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_target = new DPMTarget(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_aspect = new DPMAspect(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_skew = new DPMSkew(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_perspective = new DPMPerspective(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_postlocate = new DPMPostLocate(m_did, m_state, (E_DID)unchecked((int)0xA4000000));
            m_lighting = new DPMLighting(m_did, m_state, (E_DID)unchecked((int)0xA6000000), (E_DID)unchecked((int)0xA9000000));
            m_blurpath = new DPMBlurPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_kurlpath = new DPMKurlPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_glowpath = new DPMGlowPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_shadowpath = new DPMShadowPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_defocuspath = new DPMDefocusPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_splitmirrorspath = new DPMSplitMirrorsPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_recursivepath = new DPMRecursivePath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_skewpath = new DPMSkewPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_croppath = new DPMCropPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            m_cornerpath = new DPMCornerPath(m_did, m_state, (E_DID)unchecked((int)0xA5000000));
            // Corner pin name example: a DID whose low byte is 0x23 gives "CornerPinME332". The
            // low nibble gives 3, and the second nibble is masked but not shifted, so it gives
            // 0x20 = 32. Its device id is the background corner-pin base plus the DID's low byte.
            cornerPin = new CornerPin(string.Format("CornerPinME{0}{1}", ((int)m_did & 0x0F), ((int)m_did & 0xF0)), (E_DID)(unchecked((int)0xA8000000) + ((int) DID & 0xFF)));

            int lme, bkgd;
            // lme and bkgd are both decoded from DID. They feed the border name, e.g. lme 1 and
            // bkgd 0 give "KeyerTransform10".
            CPLHelper.GetBkgdID(DID, out lme, out bkgd);
            // The background input id is the encoded channel id plus 80. The keyer input id in
            // CreateKeyerDPM has no such offset, so the two cases differ here on purpose and must
            // not be unified.
            E_DID inDid = (E_DID)(CPLDeviceIdEncoder.Encode((eLogicalMEId)lme, (TEChannelIDType)bkgd, (eEMemLevel)0) + 80);
            // The output id uses the BkgdIDType overload of Encode, while the input above uses
            // TEChannelIDType with the same lme and bkgd numbers.
            E_DID outDid = (E_DID)(CPLDeviceIdEncoder.Encode((eLogicalMEId)lme, (BkgdIDType)bkgd, (eEMemLevel)0));
            m_outsideBorder = new OutsideBorder(string.Format("KeyerTransform{0}{1}", lme, bkgd), inDid, outDid);
        }
        /// <summary>
        /// Keyer counterpart of CreateBkgdDPM. It takes the same structure with keyer ids, so both
        /// methods must be kept in step when a member is added.
        /// </summary>
        private void CreateKeyerDPM(E_DID DID, CplParameters.DeviceState State)
        {
            // These ids fit in a positive int, so unlike the background constants no unchecked
            // cast is needed.
            m_source = new DPMSource(m_did, m_state, (E_DID)0x54000000);
            m_target = new DPMTarget(m_did, m_state, (E_DID)0x54000000);
            m_aspect = new DPMAspect(m_did, m_state, (E_DID)0x54000000);
            m_skew = new DPMSkew(m_did, m_state, (E_DID)0x54000000);
            m_perspective = new DPMPerspective(m_did, m_state, (E_DID)0x54000000);
            m_postlocate = new DPMPostLocate(m_did, m_state, (E_DID)0x54000000);
            m_lighting = new DPMLighting(m_did, m_state, (E_DID)0x79000000, (E_DID)0x7B000000);
            m_blurpath = new DPMBlurPath(m_did, m_state, (E_DID)0x4D000000);
            m_kurlpath = new DPMKurlPath(m_did, m_state, (E_DID)0x4D000000);
            m_glowpath = new DPMGlowPath(m_did, m_state, (E_DID)0x4D000000);
            m_shadowpath = new DPMShadowPath(m_did, m_state, (E_DID)0x4D000000);
            m_defocuspath = new DPMDefocusPath(m_did, m_state, (E_DID)0x4D000000);
            m_splitmirrorspath = new DPMSplitMirrorsPath(m_did, m_state, (E_DID)0x4D000000);
            m_recursivepath = new DPMRecursivePath(m_did, m_state, (E_DID)0x4D000000);
            m_skewpath = new DPMSkewPath(m_did, m_state, (E_DID)0x4D000000);
            m_croppath = new DPMCropPath(m_did, m_state, (E_DID)0x4D000000);
            m_cornerpath = new DPMCornerPath(m_did, m_state, (E_DID)0x4D000000);
            // Same naming and id scheme as the background case, but added to the keyer corner-pin
            // base. The low byte of DID (0 to 255) is added without a carry check, so it only
            // changes the low byte of the base.
            cornerPin = new CornerPin(string.Format("CornerPinME{0}{1}", ((int)m_did & 0x0F), ((int)m_did & 0xF0)), (E_DID)(unchecked((int)0x9E000000) + ((int) DID & 0xFF)));

            int lme, key;
            // lme and key come out of DID. They are reused for the border's input and output ids
            // and for its display name.
            CPLHelper.GetKeyerID(DID, out lme, out key);
            E_DID inDid = (E_DID)(CPLDeviceIdEncoder.Encode((eLogicalMEId)lme, (TEChannelIDType)key, (eEMemLevel)0));
            // The output id is encoded with path group 19, where the input above uses level 0.
            // Changing either makes the border address a different device.
            E_DID outDid = (E_DID)(CPLDeviceIdEncoder.Encode((eLogicalMEId)lme, (KeyerIDType)key, (ePathGroupMEKeyer)19));
            m_outsideBorder = new OutsideBorder(string.Format("KeyerTransform{0}{1}", lme, key), inDid, outDid);
        }


        /// <summary>
        /// Lighting groups the shared shadow intensity, one shadow colour and four light sources.
        /// Only ShadIntensity is read from the device state. The colours and paths are separate
        /// Light and Path objects.
        /// </summary>
        public class DPMLighting
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            DPMShadowColor m_shadowcolor;
            ObservableCollection<DPMLight> m_lights;

            public IProperty ShadIntensity
            {
                get
                {
                    return m_state[E_PID.PID_PCTL_DPM_LIGHT_R_SHAD_INTENSITY];
                }
            }
            public ObservableCollection<DPMLight> Lights
            {
                get
                {
                    return m_lights;
                }
            }
            public DPMShadowColor ShadowColor
            {
                get { return m_shadowcolor; }
            }

            /// <summary>
            /// DIDLightTE and DIDShadowTE are the two transform ids chosen per background or keyer
            /// in the outer factory methods.
            /// </summary>
            internal DPMLighting(E_DID DID, CplParameters.DeviceState State, E_DID DIDLightTE, E_DID DIDShadowTE)
            {
                m_did = DID;
                m_state = State;

                // The shadow colour uses the second id (DIDShadowTE), not the light id, and its
                // Light index is always 0.
                m_shadowcolor = new DPMShadowColor(m_did, (int)DIDShadowTE, m_state);

                m_lights = new ObservableCollection<DPMLight>();

                // Exactly four lights are built, with indices 0 to 3. All of them share DIDLightTE
                // and differ only by index, and the collection starts in this order.
                m_lights.Add(new DPMLight(m_did, m_state, DIDLightTE, 0));
                m_lights.Add(new DPMLight(m_did, m_state, DIDLightTE, 1));
                m_lights.Add(new DPMLight(m_did, m_state, DIDLightTE, 2));
                m_lights.Add(new DPMLight(m_did, m_state, DIDLightTE, 3));
            }

            public class DPMShadowColor
            {
                Light m_shadowcolor;
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public Light ShadowColor
                {
                    get
                    {
                        return m_shadowcolor;
                    }
                }
                
                internal DPMShadowColor(E_DID DID, int DIDTE, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;

                    m_shadowcolor = new Light("Lighting Shadow Color", m_did, DIDTE, 0);
                }
            }
            public class DPMLight
            {
                Light m_lightcolor;
                Light m_flarecolor;
                E_DID m_did;
                CplParameters.DeviceState m_state;

                Path m_path;
                Light m_light;

                public Path Path
                {
                    get { return m_path; }
                }
                public Light Light
                {
                    get { return m_light; }
                }
                public Light LightColor
                {
                    get { return m_lightcolor; }
                }
                public Light FlareColor
                {
                    get { return m_flarecolor; }
                }

                public DPMLight(E_DID DID, CplParameters.DeviceState State, E_DID DIDTE, int lightSource)
                {
                    m_did = DID;
                    m_state = State;

                    // lightSource is zero-based for addressing, while the display names are
                    // one-based, so source 0 is shown as "Light 1 Path".
                    m_path = new Path(string.Format("Light {0} Path", lightSource + 1), m_did, (int)DIDTE, lightSource);
                    m_light = new Light(string.Format("Light {0} Independent Flare Intensity", lightSource + 1), m_did, (int)DIDTE, lightSource);

                    // Light and flare colour live one id step above DIDTE, and the flare is a
                    // further 0x1000 above that. Example: DIDTE 0x79000000 gives a colour id of
                    // 0x7A000000 and a flare id of 0x7A001000.
                    int addr = (int)DIDTE + 0x1000000;
                    m_lightcolor = new Light(string.Format("Light {0} Color", lightSource + 1), m_did, addr, lightSource);
                    m_flarecolor = new Light(string.Format("Light {0} Flare Color", lightSource + 1), m_did, addr + 0x1000, lightSource);
                    
                }
            }
        }
        /// <summary>
        /// Source and target share the same four-part layout (locate, rotate, spin, axis). They
        /// differ in their E_PIDs and in the spin path indices: 2 to 4 here and 5 to 7 in
        /// DPMTarget.
        /// </summary>
        public class DPMSource
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            DPMLocate m_locate;
            DPMRotate m_rotate;
            DPMSpin m_spin;
            DPMAxis m_axis;

            public DPMLocate Locate
            {
                get { return m_locate; }
            }
            public DPMRotate Rotate
            {
                get { return m_rotate; }
            }
            public DPMSpin Spin
            {
                get { return m_spin; }
            }
            public DPMAxis Axis
            {
                get { return m_axis; }
            }

            /// <summary>
            /// TEPathDID is the geometry transform id. All four children receive it unchanged and
            /// pick their path by index.
            /// </summary>
            internal DPMSource(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                m_locate = new DPMLocate(m_did, m_state, TEPathDID);
                m_rotate = new DPMRotate(m_did, m_state, TEPathDID);
                m_spin = new DPMSpin(m_did, m_state, TEPathDID);
                m_axis = new DPMAxis(m_did, m_state, TEPathDID);
            }

            #region Locate
            public class DPMLocate
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                Path m_path;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_LOCATE_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_LOCATE_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_LOCATE_Z];
                    }
                }
                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMLocate(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    // Locate uses path index 0 of the geometry transform id.
                    m_path = new Path("Locate", m_did, (int)TEPathDID, 0);
                }
            }
            public class DPMRotate
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                Path m_path;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_ROTATE_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_ROTATE_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_ROTATE_Z];
                    }
                }
                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMRotate(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    // Rotate uses path index 1 of the geometry transform id.
                    m_path = new Path("Rotate", m_did, (int)TEPathDID, 1);
                }
            }
            public class DPMSpin
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                Path m_pathSX;
                Path m_pathSY;
                Path m_pathSZ;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_SPIN_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_SPIN_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_SPIN_Z];
                    }
                }

                public Path PathSX
                {
                    get
                    {
                        return m_pathSX;
                    }
                }
                public Path PathSY
                {
                    get
                    {
                        return m_pathSY;
                    }
                }
                public Path PathSZ
                {
                    get
                    {
                        return m_pathSZ;
                    }
                }

                internal DPMSpin(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    // Spin X, Y and Z each get their own path, at consecutive indices 2, 3 and 4
                    // within TEPathDID.
                    m_pathSX = new Path("Spin Source X", m_did, (int)TEPathDID, 2);
                    m_pathSY = new Path("Spin Source Y", m_did, (int)TEPathDID, 3);
                    m_pathSZ = new Path("Spin Source Z", m_did, (int)TEPathDID, 4);
                }
            }
            public class DPMAxis
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                Path m_path;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_AXIS_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_AXIS_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_SOURCE_AXIS_Z];
                    }
                }
                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMAxis(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    m_path = new Path("Axis", m_did, (int)TEPathDID, 0);
                }
            }
            #endregion
        }
        public class DPMTarget
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            DPMLocate m_locate;
            DPMRotate m_rotate;
            DPMSpin m_spin;
            DPMAxis m_axis;

            public DPMLocate Locate
            {
                get { return m_locate; }
            }
            public DPMRotate Rotate
            {
                get { return m_rotate; }
            }
            public DPMSpin Spin
            {
                get { return m_spin; }
            }
            public DPMAxis Axis
            {
                get { return m_axis; }
            }

            internal DPMTarget(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                m_locate = new DPMLocate(m_did, m_state, TEPathDID);
                m_rotate = new DPMRotate(m_did, m_state, TEPathDID);
                m_spin = new DPMSpin(m_did, m_state, TEPathDID);
                m_axis = new DPMAxis(m_did, m_state, TEPathDID);
            }

            #region Locate
            public class DPMLocate
            {
                E_DID m_did;
                Path m_path;
                CplParameters.DeviceState m_state;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_LOCATE_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_LOCATE_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_LOCATE_Z];
                    }
                }

                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMLocate(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    m_path = new Path("Locate", m_did, (int)TEPathDID, 0);
                }
            }
            public class DPMRotate
            {
                E_DID m_did;
                Path m_path;
                CplParameters.DeviceState m_state;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_ROTATE_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_ROTATE_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_ROTATE_Z];
                    }
                }

                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMRotate(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    m_path = new Path("Rotate", m_did, (int)TEPathDID, 1);
                }
            }
            public class DPMSpin
            {
                E_DID m_did;
                Path m_pathTX;
                Path m_pathTY;
                Path m_pathTZ;
                CplParameters.DeviceState m_state;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_SPIN_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_SPIN_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_SPIN_Z];
                    }
                }

                public Path PathTX
                {
                    get
                    {
                        return m_pathTX;
                    }
                }
                public Path PathTY
                {
                    get
                    {
                        return m_pathTY;
                    }
                }
                public Path PathTZ
                {
                    get
                    {
                        return m_pathTZ;
                    }
                }

                internal DPMSpin(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    // Target spin paths use indices 5 to 7, which follow the source spin indices 2
                    // to 4 on the same transform id.
                    m_pathTX = new Path("Spin Target X", m_did, (int)TEPathDID, 5);
                    m_pathTY = new Path("Spin Target Y", m_did, (int)TEPathDID, 6);
                    m_pathTZ = new Path("Spin Target Z", m_did, (int)TEPathDID, 7);
                }
            }
            public class DPMAxis
            {
                E_DID m_did;
                Path m_path;
                CplParameters.DeviceState m_state;

                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_AXIS_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_AXIS_Y];
                    }
                }
                public IProperty Z
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_TARGET_AXIS_Z];
                    }
                }
                public Path Path
                {
                    get
                    {
                        return m_path;
                    }
                }

                internal DPMAxis(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
                {
                    m_did = DID;
                    m_state = State;

                    m_path = new Path("Axis", m_did, (int)TEPathDID, 0);
                }
            }
            #endregion
        }
        public class DPMAspect
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public IProperty X
            {
                get
                {
                    return m_state[E_PID.PID_DPM_ASPECT_X];
                }
            }
            public IProperty Y
            {
                get
                {
                    return m_state[E_PID.PID_DPM_ASPECT_Y];
                }
            }
            public IProperty Ratio
            {
                get
                {
                    return m_state[E_PID.PID_DPM_ASPECT_RATIO];
                }
            }
            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMAspect(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                // Aspect uses index 8 on the geometry transform id, alongside Perspective (9) and
                // Post Locate (10).
                m_path = new Path("Aspect", m_did, (int)TEPathDID, 8);
            }
        }
        public class DPMSkew
        {
            E_DID m_did;
            Path m_pathX;
            Path m_pathY;
            Path m_pathZ;
            CplParameters.DeviceState m_state;

            public IProperty X
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SKEW_X];
                }
            }
            public IProperty Y
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SKEW_Y];
                }
            }

            public Path PathX
            {
                get
                {
                    return m_pathX;
                }
            }
            public Path PathY
            {
                get
                {
                    return m_pathY;
                }
            }
            public Path PathZ
            {
                get
                {
                    return m_pathZ;
                }
            }

            internal DPMSkew(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                // Skew has three paths at indices 2 to 4 but only X and Y parameters. PathZ has no
                // matching IProperty here.
                m_pathX = new Path("Skew X", m_did, (int)TEPathDID, 2);
                m_pathY = new Path("Skew Y", m_did, (int)TEPathDID, 3);
                m_pathZ = new Path("Skew Z", m_did, (int)TEPathDID, 4);
            }
        }
        public class DPMPerspective
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public IProperty X
            {
                get
                {
                    return m_state[E_PID.PID_DPM_PERSPECTIVE_X];
                }
            }
            public IProperty Y
            {
                get
                {
                    return m_state[E_PID.PID_DPM_PERSPECTIVE_Y];
                }
            }
            public IProperty Ratio
            {
                get
                {
                    return m_state[E_PID.PID_DPM_PERSPECTIVE_RATIO];
                }
            }
            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMPerspective(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                // Index 9 on the geometry transform id.
                m_path = new Path("Perspective", m_did, (int)TEPathDID, 9);
            }
        }
        public class DPMPostLocate
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public IProperty X
            {
                get
                {
                    return m_state[E_PID.PID_DPM_POSTLOCATE_X];
                }
            }
            public IProperty Y
            {
                get
                {
                    return m_state[E_PID.PID_DPM_POSTLOCATE_Y];
                }
            }
            public IProperty Scale
            {
                get
                {
                    return m_state[E_PID.PID_DPM_POSTLOCATE_SCALE];
                }
            }
            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMPostLocate(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                // Index 10 on the geometry transform id.
                m_path = new Path("Post Locate", m_did, (int)TEPathDID, 10);
            }
        }
        /// <summary>
        /// Crop edges, softness and the path shaping values (type, bias, continuity, hold-on,
        /// tension) come from the device state. The animated crop path itself is in DPMCropPath.
        /// </summary>
        public class DPMCrop
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            DPMSoftness m_softness;

            public IProperty Enable
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_ON];
                }
            }
            public IProperty Top
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_TOP];
                }
            }
            public IProperty Bottom
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_BOTTOM];
                }
            }
            public IProperty Left
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_LEFT];
                }
            }
            public IProperty Right
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_RIGHT];
                }
            }
            public IProperty PathType
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_URM_TYPE];
                }
            }
            public IProperty PathBias
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_URM_BIAS];
                }
            }
            public IProperty PathContinuity
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_URM_CONTINUITY];
                }
            }
            public IProperty PathHoldOn
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_URM_HOLDON];
                }
            }
            public IProperty PathTension
            {
                get
                {
                    return m_state[E_PID.PID_DPM_CROP_URM_TENSION];
                }
            }
            public DPMSoftness Softness
            {
                get { return m_softness; }
            }

            internal DPMCrop(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;

                m_softness = new DPMSoftness(m_did, m_state);
            }
            /// <summary>
            /// Per-edge crop softness. Its parameters are separate from the crop edge positions.
            /// </summary>
            public class DPMSoftness
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public IProperty Top
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_CROP_TOP_SOFT];
                    }
                }
                public IProperty Bottom
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_CROP_BOTTOM_SOFT];
                    }
                }
                public IProperty Left
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_CROP_LEFT_SOFT];
                    }
                }
                public IProperty Right
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_CROP_RIGHT_SOFT];
                    }
                }

                internal DPMSoftness(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;
                }
            }
        }
        public class DPMStrobe
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty Enable
            {
                get
                {
                    return m_state[E_PID.PID_DPM_STROBE_ON];
                }
            }
            public IProperty FreezeOnPercent
            {
                get
                {
                    return m_state[E_PID.PID_DPM_STROBE_FREEZE_ON];
                }
            }
            public IProperty CycleTime
            {
                get
                {
                    return m_state[E_PID.PID_DPM_STROBE_CYCLE_TIME];
                }
            }

            internal DPMStrobe(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;
            }
        }
        public class DPMInterpolation
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty VideoMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_INTERP_VIDEO];
                }
            }
            public IProperty VideoMotionThreshold
            {
                get
                {
                    return m_state[E_PID.PID_DPM_INTERP_VIDEO_THRESH];
                }
            }
            public IProperty KeyMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_INTERP_KEY];
                }
            }
            public IProperty KeyMotionThreshold
            {
                get
                {
                    return m_state[E_PID.PID_DPM_INTERP_KEY_THRESH];
                }
            }

            internal DPMInterpolation(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;
            }
        }
        public class DPMFreeze
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty State
            {
                get
                {
                    return m_state[E_PID.PID_DPM_FREEZE_ON];
                }
            }
            public IProperty Selection
            {
                get
                {
                    return m_state[E_PID.PID_DPM_FREEZE_SELECTION];
                }
            }
            public IProperty Display
            {
                get
                {
                    return m_state[E_PID.PID_DPM_FREEZE_STATIC];
                }
            }

            internal DPMFreeze(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;
            }
        }
        /// <summary>
        /// The drop shadow exposes offset, look and colour parameters directly, with its own crop
        /// nested under Crop. The shadow animation path is in DPMShadowPath.
        /// </summary>
        public class DPMDropShadow
        {
            DPMDropShadowCrop m_dropshadowcrop;
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public DPMDropShadowCrop Crop
            {
                get { return m_dropshadowcrop; }
            }
            public IProperty Enable
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_ON];
                }
            }
            public IProperty X
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_OFFSET_X];
                }
            }
            public IProperty Y
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_OFFSET_Y];
                }
            }
            public IProperty Scale
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_OFFSET_SCALE];
                }
            }
            public IProperty Opacity
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_OPACITY];
                }
            }
            public IProperty Softness
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_SOFTNESS];
                }
            }
            public IProperty Hue
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_HUE];
                }
            }
            public IProperty Saturation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_SATURATION];
                }
            }
            public IProperty Brightness
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DRSHADOW_BRIGHTNESS];
                }
            }

            internal DPMDropShadow(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;

                m_dropshadowcrop = new DPMDropShadowCrop(m_did, m_state);
            }

            /// <summary>
            /// The shadow crop has its own edge and softness parameters, independent of the main
            /// DPMCrop.
            /// </summary>
            public class DPMDropShadowCrop
            {
                DPMDropShadowCropSoftness m_softness;
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public IProperty State
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_DRSHADOW_CROP_ON];
                    }
                }
                public IProperty Top
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_DRSHADOW_CROP_TOP];
                    }
                }
                public IProperty Bottom
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_DRSHADOW_CROP_BOTTOM];
                    }
                }
                public IProperty Left
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_DRSHADOW_CROP_LEFT];
                    }
                }
                public IProperty Right
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_DRSHADOW_CROP_RIGHT];
                    }
                }
                public DPMDropShadowCropSoftness Softness
                {
                    get { return m_softness; }
                }

                internal DPMDropShadowCrop(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;

                    m_softness = new DPMDropShadowCropSoftness(m_did, m_state);
                }

                public class DPMDropShadowCropSoftness
                {
                    E_DID m_did;
                    CplParameters.DeviceState m_state;

                    public IProperty Top
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_DRSHADOW_CROP_TOP_SOFT];
                        }
                    }
                    public IProperty Bottom
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_DRSHADOW_CROP_BOTTOM_SOFT];
                        }
                    }
                    public IProperty Left
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_DRSHADOW_CROP_LEFT_SOFT];
                        }
                    }
                    public IProperty Right
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_DRSHADOW_CROP_RIGHT_SOFT];
                        }
                    }

                    internal DPMDropShadowCropSoftness(E_DID DID, CplParameters.DeviceState State)
                    {
                        m_did = DID;
                        m_state = State;
                    }
                }
            }
        }
        public class DPMGlow
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty Mode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_MODE];
                }
            }
            public IProperty Width
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_WIDTH];
                }
            }
            public IProperty Aspect
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_ASPECT];
                }
            }
            public IProperty Opacity
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_OPACITY];
                }
            }
            public IProperty Softness
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_SOFTNESS];
                }
            }
            public IProperty Hue
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_HUE];
                }
            }
            public IProperty Saturation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_SATURATION];
                }
            }
            public IProperty Brightness
            {
                get
                {
                    return m_state[E_PID.PID_DPM_GLOW_BRIGHTNESS];
                }
            }

            internal DPMGlow(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;
            }
        }
        /// <summary>
        /// Page curl effect. Its sub-modes (modulation, page roll, ripple, slits, sphere) each get
        /// a child object, and all share this DID and state.
        /// </summary>
        public class DPMKurl
        {
            DPMKurlModulation m_modulation;
            DPMKurlPageRoll m_pageroll;
            DPMKurlRipple m_ripple;
            DPMKurlSlits m_slits;
            DPMKurlSphere m_sphere;
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public DPMKurlModulation Modulation
            {
                get
                {
                    return m_modulation;
                }
            }
            public DPMKurlPageRoll PageRoll
            {
                get { return m_pageroll; }
            }
            public DPMKurlRipple Ripple
            {
                get
                {
                    return m_ripple;
                }
            }
            public DPMKurlSlits Slits
            {
                get
                {
                    return m_slits;
                }
            }
            public DPMKurlSphere Sphere
            {
                get
                {
                    return m_sphere;
                }
            }

            public IProperty State
            {
                get
                {
                    return m_state[E_PID.PID_DPM_KURL_ON];
                }
            }
            public IProperty Mode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_KURL_MODE];
                }
            }

            internal DPMKurl(E_DID DID, CplParameters.DeviceState State)
            {
                m_did = DID;
                m_state = State;

                m_modulation = new DPMKurlModulation(m_did, m_state);
                m_pageroll = new DPMKurlPageRoll(m_did, m_state);
                m_ripple = new DPMKurlRipple(m_did, m_state);
                m_slits = new DPMKurlSlits(m_did, m_state);
                m_sphere = new DPMKurlSphere(m_did, m_state);
            }

            public class DPMKurlModulation
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                DPMKurlModulationHorizontal m_horizontal;
                DPMKurlModulationVertical m_vertical;

                public DPMKurlModulationHorizontal Horizontal
                {
                    get { return m_horizontal;}
                }
                public DPMKurlModulationVertical Vertical
                {
                    get { return m_vertical; }
                }

                public IProperty Angle
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_ANGLE];
                    }
                }
                public IProperty X
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_X];
                    }
                }
                public IProperty Y
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_Y];
                    }
                }


                internal DPMKurlModulation(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;

                    m_horizontal = new DPMKurlModulationHorizontal(m_did, m_state);
                    m_vertical = new DPMKurlModulationVertical(m_did, m_state);
                }

                public class DPMKurlModulationHorizontal
                {
                    E_DID m_did;
                    CplParameters.DeviceState m_state;

                    public IProperty Mode
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_MODE];
                        }
                    }
                    public IProperty Pattern
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_PATTERN];
                        }
                    }
                    public IProperty PatternPlusOnly
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_PATTERN_PLUSONLY];
                        }
                    }
                    public IProperty Amplitude
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_AMP];
                        }
                    }
                    public IProperty Frequency
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_FREQ];
                        }
                    }
                    public IProperty Phase
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_PHASE];
                        }
                    }
                    public IProperty PhaseSpeed
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_PHASE_SPD];
                        }
                    }
                    public IProperty PhaseLocked
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_PHASE_LOCK];
                        }
                    }
                    public IProperty CycleCount
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_CYCLE_CNT];
                        }
                    }
                    public IProperty CycleLimitEnable
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_HOR_MOD_CYCLE_LIMIT];
                        }
                    }

                    internal DPMKurlModulationHorizontal(E_DID DID, CplParameters.DeviceState State)
                    {
                        m_did = DID;
                        m_state = State;
                    }
                }
                public class DPMKurlModulationVertical
                {
                    E_DID m_did;
                    CplParameters.DeviceState m_state;

                    public IProperty Mode
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_MODE];
                        }
                    }
                    public IProperty Pattern
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_PATTERN];
                        }
                    }
                    public IProperty PatternPlusOnly
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_PATTERN_PLUSONLY];
                        }
                    }
                    public IProperty Amplitude
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_AMP];
                        }
                    }
                    public IProperty Frequency
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_FREQ];
                        }
                    }
                    public IProperty Phase
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_PHASE];
                        }
                    }
                    public IProperty PhaseSpeed
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_PHASE_SPD];
                        }
                    }
                    public IProperty PhaseLocked
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_PHASE_LOCK];
                        }
                    }
                    public IProperty CycleCount
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_CYCLE_CNT];
                        }
                    }
                    public IProperty CycleLimitEnable
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_MOD_CYCLE_LIMIT];
                        }
                    }
                    /// <summary>
                    /// Lets the vertical modulation track the horizontal settings. It has no
                    /// horizontal counterpart.
                    /// </summary>
                    public IProperty FollowHorizontal
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_VERT_FOLLOW_HOR_MOD];
                        }
                    }
                    
                    internal DPMKurlModulationVertical(E_DID DID, CplParameters.DeviceState State)
                    {
                        m_did = DID;
                        m_state = State;
                    }
                }
            }
            public class DPMKurlPageRoll
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                DPMPageRollBack m_back;
                DPMPageRollSplitAxis m_splitaxis;

                public DPMPageRollBack Back
                {
                    get { return m_back; }
                }
                public DPMPageRollSplitAxis SplitAxis
                {
                    get { return m_splitaxis; }
                }
                public IProperty Mode
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_MODE];
                    }
                }
                public IProperty Direction
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_DIR];
                    }
                }
                public IProperty Radius
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_RADIUS];
                    }
                }
                public IProperty Angle
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_ANGLE];
                    }
                }
                public IProperty Offset
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_OFFSET];
                    }
                }
                public IProperty BaseOpacity
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_BACKGROUND];
                    }
                }
                public IProperty FoldOpacity
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_PGROLL_FRONT];
                    }
                }

                internal DPMKurlPageRoll(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;

                    m_back = new DPMPageRollBack(m_did, m_state);
                    m_splitaxis = new DPMPageRollSplitAxis(m_did, m_state);
                }

                public class DPMPageRollBack
                {
                    E_DID m_did;
                    CplParameters.DeviceState m_state;
                    public IProperty IsMatte
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_BACK_MATTE_EN];
                        }
                    }
                    public IProperty Hue
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_BACK_HUE];
                        }
                    }
                    public IProperty Saturation
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_BACK_SAT];
                        }
                    }
                    public IProperty Brightness
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_BACK_BRT];
                        }
                    }

                    internal DPMPageRollBack(E_DID DID, CplParameters.DeviceState State)
                    {
                        m_did = DID;
                        m_state = State;
                    }
                }
                /// <summary>
                /// Split-axis options for page roll, covering the per-axis enables, the positions
                /// and the display options.
                /// </summary>
                public class DPMPageRollSplitAxis
                {
                    E_DID m_did;
                    CplParameters.DeviceState m_state;

                    public IProperty HorizontalEnable
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_X_AXIS_ON];
                        }
                    }
                    public IProperty VerticalEnable
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_Y_AXIS_ON];
                        }
                    }
                    public IProperty AxisPosH
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_X_AXIS_POSITION];
                        }
                    }
                    public IProperty AxisPosV
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_Y_AXIS_POSITION];
                        }
                    }
                    public IProperty ShowSlides
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_NON_FLIP_EX_EDGES];
                        }
                    }
                    public IProperty Layer
                    {
                        get
                        {
                            return m_state[E_PID.PID_DPM_KURL_PGROLL_NON_FLIP_STAY_ON_1];
                        }
                    }

                    internal DPMPageRollSplitAxis(E_DID DID, CplParameters.DeviceState State)
                    {
                        m_did = DID;
                        m_state = State;
                    }
                }
            }
            public class DPMKurlRipple
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public IProperty ModAmp
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_AMP];
                    }
                }
                public IProperty ModFreq
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_FREQ];
                    }
                }
                public IProperty ModPhase
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_PHASE];
                    }
                }
                public IProperty ModPhaseLocked
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_PHASE_LOCK];
                    }
                }
                public IProperty ModPhaseSpeed
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_PHASE_SPD];
                    }
                }
                public IProperty PosHor
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_X];
                    }
                }
                public IProperty PosVert
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_Y];
                    }
                }
                public IProperty PosAngle
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_ANGLE];
                    }
                }
                public IProperty PosAspect
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_ASPECT];
                    }
                }
                public IProperty Pattern
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_PATTERN];
                    }
                }
                public IProperty PatternPlusOnly
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_PATTERN_PLUSONLY];
                    }
                }
                public IProperty CycleLimitEnable
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_CYCLE_LIMIT];
                    }
                }
                public IProperty CycleCount
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_RIPPLE_CYCLE_CNT];
                    }
                }

                internal DPMKurlRipple(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;
                }
            }
            public class DPMKurlSlits
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public IProperty ModAmp
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_AMP];
                    }
                }
                public IProperty ModFreq
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_FREQ];
                    }
                }
                public IProperty ModHor
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_HOR_RATIO];
                    }
                }
                public IProperty ModPhase
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_PHASE];
                    }
                }
                public IProperty ModPhaseLocked
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_PHASE_LOCK];
                    }
                }
                public IProperty ModPhaseSpeed
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_PHASE_SPD];
                    }
                }
                public IProperty PosOffset
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_OFFSET];
                    }
                }
                public IProperty PosSlitAngle
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_ANGLE];
                    }
                }
                public IProperty NumOfSlits
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_CONTENT_FREQ];
                    }
                }
                public IProperty WidthRandomness
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_CONTENT_WIDTH];
                    }
                }
                public IProperty Pattern
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_PATTERN];
                    }
                }
                public IProperty PatternPlusOnly
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_PATTERN_PLUS];
                    }
                }
                public IProperty CycleLimitEnable
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_CYCLE_LIMIT];
                    }
                }
                public IProperty CycleCount
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SLIT_CYCLE_CNT];
                    }
                }

                internal DPMKurlSlits(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;
                }
            }
            public class DPMKurlSphere
            {
                E_DID m_did;
                CplParameters.DeviceState m_state;

                public IProperty HorWrap
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_HOR_WRAP];
                    }
                }
                public IProperty VertWrap
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_VERT_WRAP];
                    }
                }
                public IProperty Size
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_SIZE];
                    }
                }
                public IProperty Aspect
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_ASPECT];
                    }
                }
                public IProperty PositionHor
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_HOR_POS];
                    }
                }
                public IProperty PositionVert
                {
                    get
                    {
                        return m_state[E_PID.PID_DPM_KURL_SPHERE_VERT_POS];
                    }
                }

                internal DPMKurlSphere(E_DID DID, CplParameters.DeviceState State)
                {
                    m_did = DID;
                    m_state = State;
                }
            }
        }
        /// <summary>
        /// Defocus settings for video, chroma and key, each with mode, amount, aspect and
        /// replicate, plus the NAM and mask options.
        /// </summary>
        public class DefocusPage
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty VideoMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_VID_MODE];
                }
            }
            public IProperty VideoAmount
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_VID_AMT];
                }
            }
            public IProperty VideoAspect
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_VID_ASPECT];
                }
            }
            public IProperty VideoReplicate
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_VID_REPLICATE];
                }
            }
            public IProperty ChromaMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_CHROMA_MODE];
                }
            }
            public IProperty ChromaAmount
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_CHROMA_AMT];
                }
            }
            public IProperty ChromaAspect
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_CHROMA_ASPECT];
                }
            }
            public IProperty ChromaReplicate
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_CHROMA_REPLICATE];
                }
            }
            public IProperty KeyMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_KEY_MODE];
                }
            }
            public IProperty KeyAmount
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_KEY_AMT];
                }
            }
            public IProperty KeyAspect
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_KEY_ASPECT];
                }
            }
            public IProperty KeyReplicate
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_KEY_REPLICATE];
                }
            }
            public IProperty NAMSelect
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_ON];
                }
            }
            public IProperty NAMMatteEnable
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_EMATTE_ON];
                }
            }
            public IProperty NAMHue
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_HUE];
                }
            }
            public IProperty NAMSat
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_SATURATION];
                }
            }
            public IProperty NAMBright
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_BRIGHT];
                }
            }
            public IProperty NAMRatio
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_NAM_RATIO];
                }
            }
            public IProperty MaskEnable
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_MASK_ON];
                }
            }
            public IProperty MaskInvert
            {
                get
                {
                    return m_state[E_PID.PID_DPM_DEFOCUS_MASK_INVERT];
                }
            }

            internal DefocusPage(E_DID DID, CplParameters.DeviceState State)
            {
                m_state = State;
                m_did = DID;
            }
        }

        /// <summary>
        /// Output recursion (trail and strobe) parameters. The animation path is in
        /// DPMRecursivePath.
        /// </summary>
        public class DPMOutputRecursive
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty Mode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MODE];
                }
            }
            public IProperty PictureDecay
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_PICTURE_DECAY];
                }
            }
            public IProperty StarDecay
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_STAR_DECAY];
                }
            }
            public IProperty Blur
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_PICTURE_BLUR];
                }
            }
            public IProperty Period
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_STROBE_PERIOD];
                }
            }
            public IProperty OnTime
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_STROBE_ON];
                }
            }
            public IProperty LoopOn
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_LOOP_ON];
                }
            }
            public IProperty KeyframeResetOn
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_KEYFRAME_ON];
                }
            }
            public IProperty ForceStrobeOn
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_FORCE_STROBE_ON];
                }
            }
            public IProperty StrobeType
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_STROBE_TYPE];
                }
            }
            public IProperty StrobeMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_STROBE_MODE];
                }
            }
            public IProperty ShowPictureOn
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_FREEZE_ON];
                }
            }
            public IProperty MatteMode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MATTE_MODE];
                }
            }
            public IProperty MatteHue
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MATTE_HUE];
                }
            }
            public IProperty MatteHueSpeed
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MATTE_HUE_ROT];
                }
            }
            public IProperty MatteSaturation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MATTE_SAT];
                }
            }
            public IProperty MatteBrightness
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_MATTE_BRIGHT];
                }
            }
            public IProperty WindDirection
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_WIND_DIRECTION];
                }
            }
            public IProperty WindSpeed
            {
                get
                {
                    return m_state[E_PID.PID_DPM_RECURSIVE_WIND_SPEED];
                }
            }

            internal DPMOutputRecursive(E_DID DID, CplParameters.DeviceState State)
            {
                m_state = State;
                m_did = DID;
            }
        }
        /// <summary>
        /// Split and mirror geometry, with separations given both overall and per side. The path is
        /// in DPMSplitMirrorsPath.
        /// </summary>
        public class DPMSplitsMirrors
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;

            public IProperty Mode
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_MODE];
                }
            }
            public IProperty DoubleImage
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_DOUBLE_IMAGE];
                }
            }
            public IProperty AllSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_SEPARATION];
                }
            }
            public IProperty HorSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_X_SEP];
                }
            }
            public IProperty VertSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_Y_SEP];
                }
            }
            public IProperty LeftSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_LEFT_SEP];
                }
            }
            public IProperty RightSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_RIGHT_SEP];
                }
            }
            public IProperty TopSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_TOP_SEP];
                }
            }
            public IProperty BottomSeparation
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_BOTTOM_SEP];
                }
            }
            public IProperty HorAxis
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_X_AXIS];
                }
            }
            public IProperty VerAxis
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_Y_AXIS];
                }
            }
            public IProperty Left
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_LEFT];
                }
            }
            public IProperty Right
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_RIGHT];
                }
            }
            public IProperty Top
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_TOP];
                }
            }
            public IProperty Bottom
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_BOTTOM];
                }
            }
            public IProperty Option1
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_OPTION1];
                }
            }
            public IProperty Option2
            {
                get
                {
                    return m_state[E_PID.PID_DPM_SPLITS_MIRRORS_OPTION2];
                }
            }

            internal DPMSplitsMirrors(E_DID DID, CplParameters.DeviceState State)
            {
                m_state = State;
                m_did = DID;
            }
        }

        /// <summary>
        /// Effect path classes below take the effect transform id (0xA5000000 for backgrounds,
        /// 0x4D000000 for keyers) and differ only in name and path index. Each index must stay
        /// unique within that id.
        /// </summary>
        public class DPMBlurPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMBlurPath(E_DID DID, CplParameters.DeviceState State, E_DID TEPathDID)
            {
                m_did = DID;
                m_state = State;

                // Blur uses index 7 on the effect transform id.
                m_path = new Path("Blur Path", m_did, (int)TEPathDID, 7);
            }
        }
        public class DPMShadowPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMShadowPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDTEPath)
            {
                m_did = DID;
                m_state = State;

                // Shadow uses index 6 on the effect transform id.
                m_path = new Path("Shadow Path", m_did, (int)DIDTEPath, 6);
            }
        }
        public class DPMGlowPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMGlowPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDTEPath)
            {
                m_did = DID;
                m_state = State;

                // Glow uses index 15 on the effect transform id.
                m_path = new Path("Glow Path", m_did, (int)DIDTEPath, 15);
            }
        }
        public class DPMKurlPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMKurlPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Kurl uses index 8 on the effect transform id.
                m_path = new Path("Kurl Path", m_did, (int)DIDPathTE, 8);
            }
        }
        public class DPMDefocusPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMDefocusPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Defocus uses index 16 on the effect transform id.
                m_path = new Path("Defocus Path", m_did, (int)DIDPathTE, 16);
            }
        }
        public class DPMSplitMirrorsPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMSplitMirrorsPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Splits and mirrors use index 9 on the effect transform id.
                m_path = new Path("Splits Mirror Path", m_did, (int)DIDPathTE, 9);
            }
        }
        public class DPMRecursivePath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMRecursivePath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Recursive uses index 17 on the effect transform id.
                m_path = new Path("Splits Mirror Path", m_did, (int)DIDPathTE, 17);
            }
        }
        public class DPMSkewPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMSkewPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // The skew path uses index 3 on the effect transform id. This is separate from
                // DPMSkew's own paths, which use indices 2 to 4 on the geometry id.
                m_path = new Path("Skew Path", m_did, (int)DIDPathTE, 3);
            }
        }
        public class DPMCropPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMCropPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Crop uses index 4 on the effect transform id.
                m_path = new Path("Crop Path", m_did, (int)DIDPathTE, 4);
            }
        }
        public class DPMCornerPath
        {
            E_DID m_did;
            CplParameters.DeviceState m_state;
            Path m_path;

            public Path Path
            {
                get
                {
                    return m_path;
                }
            }

            internal DPMCornerPath(E_DID DID, CplParameters.DeviceState State, E_DID DIDPathTE)
            {
                m_did = DID;
                m_state = State;

                // Corner uses index 18 on the effect transform id.
                m_path = new Path("Corner Path", m_did, (int)DIDPathTE, 18);
            }
        }
    }
}
