using System;
using System.Collections.Generic;
using System.Linq;

using LogNut;
using CplClient;
using System.Text.RegularExpressions;

namespace Devices
{
    /// <summary>
    /// Builds and holds the lookup from panel trigger IDs (TIDs) to POPDelegation entries. Each
    /// workplace surface (MISS, MISS1, MISS2) gets its own map, and popDelegations is the live copy
    /// for the active workplace, whose TIDSubscriptions are the ones subscribed on the panel.
    /// </summary>
    public class POPManager
    {
        /// <summary>
        /// Live map for the current workplace. It is rebuilt by copying entries from one of the
        /// per-surface maps, and knob and button entries are added to it directly.
        /// </summary>
        private Dictionary<string, POPDelegation> popDelegations;
        /// <summary>
        /// Per-surface maps, filled once by PopulatePOPDelegationsFunc. Entries are routed by the
        /// first dot-separated segment of their TID, which must be exactly MISS, MISS1 or MISS2.
        /// </summary>
        private Dictionary<string, POPDelegation> popDelegationsMISS;
        private Dictionary<string, POPDelegation> popDelegationsMISS1;
        private Dictionary<string, POPDelegation> popDelegationsMISS2;

        /// <summary>
        /// Tracks which subscription strings were already subscribed or unsubscribed in the current
        /// pass. Many delegations share one range-style subscription TID, and this keeps each from
        /// being sent to the panel more than once.
        /// </summary>
        private List<string> tidSubscriptionList;

        public E_Workplace currentWorkplace;

        public Dictionary<string, POPDelegation> POPDelegations { get { return popDelegations; } }
        public Dictionary<string, POPDelegation> POPDelegationsMISS { get { return popDelegationsMISS; } }
        public Dictionary<string, POPDelegation> POPDelegationsMISS1 { get { return popDelegationsMISS1; } }
        public Dictionary<string, POPDelegation> POPDelegationsMISS2 { get { return popDelegationsMISS2; } }

        /// <summary>
        /// Suffixes for background indices 0 to 5. Any index of 6 or more used with this table
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> bkgdDic = new Dictionary<int, string>() { { 0, ".BGDA" }, { 1, ".BGDB" }, { 2, ".BGDC" }, { 3, ".BGDD" }, { 4, ".UTIL1" }, { 5, ".UTIL2" } };

        public POPManager()
        {
            // Starts as MISS; PopulatePOPDelegations later switches it to MISS1 after loading that
            // surface.
            currentWorkplace = E_Workplace.MISS;
            popDelegations = new Dictionary<string, POPDelegation>();
            popDelegationsMISS = new Dictionary<string, POPDelegation>();
            popDelegationsMISS1 = new Dictionary<string, POPDelegation>();
            popDelegationsMISS2 = new Dictionary<string, POPDelegation>();

            tidSubscriptionList = new List<string>();
        }

        public static void GetDelegation(string fid, out string menuID, out SubDelegation subdelegation)
        {
            // Matched branches that set nothing leave menuID null. Only the final else returns
            // string.Empty, so callers can tell "known but no menu" (null) apart from "unknown
            // fid" (empty).
            menuID = null;
            subdelegation = null;
            // Position-based parsing relies on the fixed prefix "MF.DPOP.BUSSEL.ME": index 17 is
            // the ME digit and index 22 the keyer digit. For example, "MF.DPOP.BUSSEL.ME2.KEY3"
            // yields me 3 and keyer 3, giving kDIDME3Keyer3. The pattern is not anchored, so any
            // fid that merely contains a match takes this branch.
            if (Regex.IsMatch(fid, "MF[.]DPOP[.]BUSSEL.ME[0-4][.]KEY[1-6]"))
            {
                char charMe = fid[17];
                // The panel ME digit is shifted up by one to form the device name. ME0 becomes
                // kDIDME1 here, unlike the populate methods, which map ME0 to 4.
                int me = Convert.ToInt16(charMe.ToString()) + 1;
                char charKeyer = fid[22];
                int keyer = Convert.ToInt16(charKeyer.ToString());
                // Enum.Parse throws ArgumentException when no E_DID member carries the composed
                // name, so every ME/keyer pair the regex admits must exist in the enum.
                CplClient.E_DID did = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", me, keyer));
                menuID = "SWR:Keyer:Mode";
                subdelegation = new SubDelegation();
                subdelegation.DID = did;
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.MACRO"))
            {
                menuID = "SWR:Macros:Catalog";
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.AUX"))
            {
                menuID = "SWR:Source_Ops:Aux_Buses";
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.ROUTER"))
            {
                menuID = "SWR:Router:Control";
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.PRI"))
            {
                menuID = "SWR:ME:Mode";
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.SEC"))
            {
                menuID = "SWR:ME:Mode";
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.RULESHOLD"))
            {
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.EMEM"))
            {
            }
            else if (Regex.IsMatch(fid, "MF[].DPOP[].BUSSEL[.]ME[0-4][.]BKGD[1-4]"))
            {
            }
            else if (Regex.IsMatch(fid, "MF[].DPOP[].BUSSEL[.]ROW[1-4]"))
            {
            }
            else if (fid.Equals("MF.DPOP.BUSSEL.HOLD"))
            {
            }
            else if (fid.Equals("MF.DPOP.TRANS.WIPE1"))
            {
                menuID = "SWR:Wipe:Patterns";
            }
            else if (fid.Equals("MF.DPOP.TRANS.WIPE2"))
            {
                menuID = "SWR:Wipe:Patterns";
            }
            else if (Regex.IsMatch(fid, "MF[.]DPOP[.]TRANS[.]USER[1-6]"))
            {
                menuID = "SWR:ME:User_Trans";
            }
            else if (fid.Equals("MF.DPOP.TRANS.KEYPRIORITY"))
            {
                menuID = "SWR:Keyer:Priority";
            }
            else if (fid.Equals("MF.DPOP.MASTEREMEM.TIMECURSOR"))
            {
                menuID = "SWR:Copy_Swap:Timeline";
            }
            else if (Regex.IsMatch(fid, "MF[.]DPOP[.]CRSBAR.ME[0-4][.]KEY[1-6]"))
            {
                // "CRSBAR" has the same length as "BUSSEL", so the ME and keyer digits sit at the
                // same indices, 17 and 22, as in the bus-select branch.
                char charMe = fid[17];
                int me = Convert.ToInt16(charMe.ToString()) + 1;
                int keyer = Convert.ToInt16(fid[22].ToString());
                CplClient.E_DID did = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", me, keyer));
                menuID = "SWR:Keyer:Mode";
                subdelegation = new SubDelegation();
                subdelegation.DID = did;
            }
            else if (fid.Equals("SWR:ME:RGB_Color_Correct"))
            {
                menuID = "SWR:ME:RGB_Color_Correct";
                subdelegation = new SubDelegation();
                subdelegation.DID = CplClient.E_DID.kDIDMEPrimaryFrame1ColorCorrection;

            }
            else if (fid.Equals("SWR:ME:Effects_Send"))
            {
                menuID = "SWR:ME:Effects_Send";
                subdelegation = new SubDelegation();
                subdelegation.DID = CplClient.E_DID.kDIDAuxMixerDev2;

            }
            else if (fid.Equals("SWR:Wipe:Patterns"))
            {
                // The SubDelegation is created but left without a DID, so callers get a non-null
                // object whose DID is left at whatever the type defaults to.
                menuID = "SWR:Wipe:Patterns";
                subdelegation = new SubDelegation();
            }
            else if (fid.Equals("SWR:Keyer:Priority"))
            {
                
                menuID = "SWR:Keyer:Priority";
                subdelegation = new SubDelegation();
                subdelegation.DID = CplClient.E_DID.kDIDMEKeyerPriorities;

            }
            else
            {
                // Fallback for any fid not listed above.
                menuID = string.Empty;
                subdelegation = null;
            }
        }

        /// <summary>
        /// Fills all three surface maps, makes MISS1 the live map, subscribes its distinct
        /// subscription TIDs, and marks MISS1 as current. Any exception, including duplicate-key
        /// errors from a second call without fresh maps, is logged and swallowed. In that case
        /// currentWorkplace is not updated.
        /// </summary>
        public void PopulatePOPDelegations()
        {
            try
            {
                // Dictionary.Add throws on a repeated TID, so each surface may be populated only
                // once per POPManager instance.
                PopulatePOPDelegationsFunc("MISS");
                PopulatePOPDelegationsFunc("MISS1");
                PopulatePOPDelegationsFunc("MISS2");
               
                // The live map holds the same POPDelegation objects as popDelegationsMISS1, not
                // copies, so changes to an entry show in both.
                popDelegations.Clear();
                foreach (KeyValuePair<string, POPDelegation> delegation in popDelegationsMISS1)
                {
                    popDelegations.Add(delegation.Key, delegation.Value);
                }

               
                tidSubscriptionList.Clear();
                foreach (KeyValuePair<string, POPDelegation> kp in popDelegations)
                {
                    // Entries without a subscription string are skipped. Each distinct string is
                    // subscribed once even when dozens of per-ME/keyer entries share it.
                    if (!tidSubscriptionList.Contains(kp.Value.TIDSubscription) && kp.Value.TIDSubscription != null)
                    {
                        SubscribeTID(kp.Value.TIDSubscription);
                        tidSubscriptionList.Add(kp.Value.TIDSubscription);
                    }
                }

                // Set only after subscriptions succeed, so ResetTIDs compares against the
                // workplace whose TIDs are actually subscribed.
                currentWorkplace = E_Workplace.MISS1;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Adds three knob-rotation entries straight into the live map and subscribes each. They
        /// are not in any per-surface map, so a later ResetTIDs to another workplace clears them.
        /// Calling this twice throws on the duplicate keys.
        /// </summary>
        public void PopulatePanelKnobEvents()
        {
            List<string> tids = new List<string>() { "PANEL.KNOB1.ROTATE", "PANEL.KNOB2.ROTATE", "PANEL.KNOB3.ROTATE" };

            foreach (string panelKnobEvent in tids)
            {
                POPDelegation popDelegation = new POPDelegation(panelKnobEvent, POPType.KnobSPOP);

                SubDelegation subDelegation = new SubDelegation();
                // The ME value is the knob position in the list: KNOB1 is 0, KNOB2 is 1 and KNOB3
                // is 2.
                subDelegation.ME = tids.IndexOf(panelKnobEvent);

                popDelegation.SubDelegation = subDelegation;

                popDelegations.Add(panelKnobEvent, popDelegation);
                UCPPProviderFactory.PanelInstance.Subscribe(panelKnobEvent);
            }

        }

       

        /// <summary>
        /// Creates every delegation for one surface prefix. surfaceType must be "MISS", "MISS1" or
        /// "MISS2"; any other value builds entries but stores none. The order only matters for
        /// which call throws first on a duplicate key, since every TID produced here is distinct.
        /// </summary>
        public void PopulatePOPDelegationsFunc(string surfaceType)
        {
            PopulateKeyerModeDeleg(surfaceType);
            PopulateMEModeDeleg(surfaceType);
            PopulateMEVidProc_Key(surfaceType);
            PopulateMEVidProc_Background(surfaceType);
            PopulateMEVidProc_Aux(surfaceType);
            PopulateMatchDef(surfaceType);
            PopulateMatchDef_Aux(surfaceType);
            PopulateSourceMemory(surfaceType);
            PopulateEMEMDeleg(surfaceType);
            PopulateSafeTitle(surfaceType);
            PopulateWipeModePriDeleg(surfaceType);
            PopulateWipeModeSecDeleg(surfaceType);
            PopulateMEModeMultiFunctionDeleg(surfaceType);
            PopulateChannelMultiFunctionDeleg(surfaceType);
            PopulateKeyerChromaKey(surfaceType);
            PopulateKeyerWipe(surfaceType);
            PopulateWipePriPatternDeleg(surfaceType);
            PopulateWipeSecPatternDeleg(surfaceType);
            PopulateWipeBothPatternDeleg(surfaceType);
            PopulateUserPriTransitionDeleg(surfaceType);
            PopulateUserSecTransitionDeleg(surfaceType);
            PopulateUserTransitionDeleg(surfaceType);
            PopulateKeyerPriorityDeleg(surfaceType);
            
            // Fixed menu-open shortcuts whose subscription TID equals the entry TID.
            AddPOPDeleg(surfaceType + ".MENUOPEN.AUX", "SWR:Source_Ops:Aux_Buses");
            AddPOPDeleg(surfaceType + ".MENUOPEN.MACRO.CATALOG", "SWR:Macros:Catalog");
            AddPOPDeleg(surfaceType + ".MENUOPEN.ROUTER_ASSIGN", "SWR:Router:Control");
            AddPOPDeleg(surfaceType + ".MENUOPEN.TIMELINE", "SWR:E_MEM_Timeline:Timeline_View");
            AddPOPDeleg(surfaceType + ".MENUOPEN.SINGLEDEVICE", "SWR:Devices:Event_List");
            AddPOPDeleg(surfaceType + ".MENUOPEN.MULTIDEVICE", "SWR:Devices:Control");
            AddPOPDeleg(surfaceType+".MENUDELEG.SHADOW", "SWR:iDPM:Borderline");

            
            // MENUOPEN variants create DPOP entries and MENUDELEG variants create SPOP entries.
            // The mode word is part of every TID, so the two passes do not collide.
            PopulateiDPMTransformModeDelegs(surfaceType, "MENUOPEN");
            Populate2DPMTransformModeDelegs(surfaceType, "MENUOPEN");
            PopulateeDPMTransformModeDelegs(surfaceType, "MENUOPEN");
            PopulateeDPMiDPMTransformModeDelegs(surfaceType, "MENUOPEN");
            PopulateeDPM2DPMTransformModeDelegs(surfaceType, "MENUOPEN");
            PopulateKeyerSPOPDeleg(surfaceType);
            PopulateUserPriTransSPOPDeleg(surfaceType);
            PopulateUserSecTransSPOPDeleg(surfaceType);
            PopulateUserTransSPOPDeleg(surfaceType);
            PopulateWipeSecTransSPOPDeleg(surfaceType);
            PopulateWipePriTransSPOPDeleg(surfaceType);
            PopulateWipeBothTransSPOPDeleg(surfaceType);
            PopulateMESPOPDeleg(surfaceType);
            PopulateKeyerMultiSPOPDeleg(surfaceType);
            PopulateBackgroundSPOPDeleg(surfaceType);
            PopulateChannelMultiSPOPDeleg(surfaceType);
            // The same transform families as above, with "MENUDELEG" in the TID and POPType.SPOP.
            PopulateiDPMTransformModeDelegs(surfaceType, "MENUDELEG");
            Populate2DPMTransformModeDelegs(surfaceType, "MENUDELEG");
            PopulateeDPMTransformModeDelegs(surfaceType, "MENUDELEG");
            PopulateeDPMiDPMTransformModeDelegs(surfaceType, "MENUDELEG");
            PopulateeDPM2DPMTransformModeDelegs(surfaceType, "MENUDELEG");
            
        }

        /// <summary>
        /// Adds one MacroSPOP entry per widget to the live map, keyed by the button TID from
        /// PanelHelper. Widgets whose TID is already present are skipped, so repeated or duplicate
        /// widgets neither throw nor resubscribe.
        /// </summary>
        public void PopulatePanelButtonEvents(IList<Widget> widgets)
        {
            List<string> tids_unique = new List<string>();

            foreach (Widget widget in widgets)
            {
                string tid = string.Empty;

                tid = PanelHelper.GetButtonEventTID(widget.WorkplaceID, widget.GroupID, widget.ModuleID, widget.WidgetID);
               

                if (!popDelegations.ContainsKey(tid))
                {
                    POPDelegation popDelegation = new POPDelegation(tid, POPType.MacroSPOP);

                    SubDelegation subDelegation = new SubDelegation();
                    // The widget's workplace, group and module IDs are stored as strings in
                    // ParameterGroup1 to 3.
                    subDelegation.ParameterGroup1 = widget.WorkplaceID.ToString();
                    subDelegation.ParameterGroup2 = widget.GroupID.ToString();
                    subDelegation.ParameterGroup3 = widget.ModuleID.ToString();
                    popDelegation.SubDelegation = subDelegation;

                    popDelegations.Add(tid, popDelegation);

                    if (!tids_unique.Contains(tid))
                    {
                        UCPPProviderFactory.PanelInstance.Subscribe(tid);
                        tids_unique.Add(tid);
                    }
                }

                tid = null;
            }
        }

        /// <summary>
        /// Switches the live map to another workplace. It unsubscribes every distinct subscription
        /// TID of the current map, swaps in that workplace's entries, then subscribes the new set.
        /// When the requested workplace is already current nothing is touched. Exceptions are
        /// logged, and currentWorkplace is then left unchanged.
        /// </summary>
        public void ResetTIDs(E_Workplace whatWorkplaceAmI)
        {
            try
            {
                if (currentWorkplace != whatWorkplaceAmI)
                {
                    if (popDelegations.Count > 0)
                    {
                        // The list is cleared before and after the unsubscribe pass and reused to
                        // dedupe both passes.
                        tidSubscriptionList.Clear();
                        foreach (KeyValuePair<string, POPDelegation> kp in popDelegations)
                        {
                            if (!tidSubscriptionList.Contains(kp.Value.TIDSubscription) && kp.Value.TIDSubscription != null)
                            {
                                UnSubscribeTID(kp.Value.TIDSubscription);
                                tidSubscriptionList.Add(kp.Value.TIDSubscription);
                            }
                        }
                    }

                    // The live contents are replaced by the new workplace's entries.
                    if (whatWorkplaceAmI == E_Workplace.MISS1)
                    {
                        popDelegations.Clear();
                        foreach (KeyValuePair<string, POPDelegation> delegation in popDelegationsMISS1)
                        {
                            popDelegations.Add(delegation.Key, delegation.Value);
                        }

                    }
                    else if (whatWorkplaceAmI == E_Workplace.MISS2)
                    {
                        popDelegations.Clear();
                        foreach (KeyValuePair<string, POPDelegation> delegation in popDelegationsMISS2)
                        {
                            popDelegations.Add(delegation.Key, delegation.Value);
                        }
                    }
                    else if (whatWorkplaceAmI == E_Workplace.MISS)
                    {
                        popDelegations.Clear();
                        foreach (KeyValuePair<string, POPDelegation> delegation in popDelegationsMISS)
                        {
                            popDelegations.Add(delegation.Key, delegation.Value);
                        }
                    }

                    // Resubscribes from scratch, since the previous pass unsubscribed everything
                    // the old map used.
                    tidSubscriptionList.Clear();
                    foreach (KeyValuePair<string, POPDelegation> kp in popDelegations)
                    {
                        if (!tidSubscriptionList.Contains(kp.Value.TIDSubscription) && kp.Value.TIDSubscription != null)
                        {
                            SubscribeTID(kp.Value.TIDSubscription);
                            tidSubscriptionList.Add(kp.Value.TIDSubscription);
                        }
                    }
                }

                // Also runs when the workplace is unchanged. It is skipped if an exception was
                // thrown above.
                currentWorkplace = whatWorkplaceAmI;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Registers a simple DPOP menu-open entry whose subscription TID is its own TID. It is
        /// filed by the TID's first segment, and a prefix other than MISS, MISS1 or MISS2 is
        /// dropped silently.
        /// </summary>
        private void AddPOPDeleg(string tid, string menuID)
        {
            POPDelegation popDel = new POPDelegation(tid, POPType.DPOP);

            popDel.MenuID = menuID;
            popDel.TIDSubscription = tid;
            string[] tidSplit = tid.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDel.TID, popDel);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDel.TID, popDel);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDel.TID, popDel);
            }

        }

        #region iDPM POPManager for Functions
        /// <summary>
        /// Per-keyer transform entries: 5 MEs (0 to 4) times 6 keyers times 24 functions gives 720
        /// entries per call. After that, per-partition entries: 5 MEs times 2 partitions times 24
        /// functions gives 240.
        /// </summary>
        private void PopulateiDPMTransformModeDelegs(string surfaceType, string POPType)
        {
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;
            for (int me = meStartIndex; me <= meEndIndex; me++)
            {
                for (int keyer = keyerStartIndex; keyer <= keyerEndIndex; keyer++)
                {
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCELOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "3DLOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "ROTATION");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SPIN");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "AXIS");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "ASPECT");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SKEW");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "PERSPECTIVE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "2DLOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "PRIMARYGOAL");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SECONDARYGOAL");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "LOCATE");
                    // The two-argument form inserts the field before the function. For example,
                    // "...ME0.KEY1.SOURCE.SOURCELOCATE" stays distinct from the plain
                    // "...ME0.KEY1.SOURCELOCATE".
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "SIZE_LOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "3D_LOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "ROTATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "SPIN");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "AXIS");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "LOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "SIZE_LOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "3D_LOCATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "ROTATE");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "SPIN");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "AXIS");
                    this.PopulateiDPMTransformModeDeleg(surfaceType, POPType, me, keyer, "TARGET", "LOCATE");
                }
            }

            meStartIndex = 0;
            meEndIndex = 4;
            int partitionStartIndex = 0;
            int partitionEndIndex = 1;
            for (int me = meStartIndex; me <= meEndIndex; me++)
            {
                for (int partition = partitionStartIndex; partition <= partitionEndIndex; partition++)
                {
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCELOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "3DLOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "ROTATION");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SPIN");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "AXIS");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "ASPECT");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SKEW");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "PERSPECTIVE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "2DLOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "PRIMARYGOAL");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SECONDARYGOAL");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "SIZE_LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "3D_LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "ROTATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "SPIN");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "AXIS");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "SIZE_LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "3D_LOCATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "ROTATE");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "SPIN");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "AXIS");
                    this.PopulateiDPMTransformModeDelegPart(surfaceType, POPType, me, partition, "TARGET", "LOCATE");
                }
            }
        }

        /// <summary>
        /// Same layout as the iDPM set but without TARGET fields: 5 times 6 times 18 gives 540
        /// keyer entries, and 5 times 2 times 18 gives 180 partition entries.
        /// </summary>
        private void Populate2DPMTransformModeDelegs(string surfaceType, string POPType)
        {
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;

            for (int me = meStartIndex; me <= meEndIndex; me++)
            {
                for (int keyer = keyerStartIndex; keyer <= keyerEndIndex; keyer++)
                {
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCELOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "3DLOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "ROTATION");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SPIN");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "AXIS");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "ASPECT");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SKEW");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "PERSPECTIVE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "2DLOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "PRIMARYGOAL");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SECONDARYGOAL");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "LOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "SIZE_LOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "3D_LOCATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "ROTATE");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "SPIN");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "AXIS");
                    this.Populate2DPMTransformModeDeleg(surfaceType, POPType, me, keyer, "SOURCE", "LOCATE");
                }
            }

            meStartIndex = 0;
            meEndIndex = 4;
            int partitionStartIndex = 0;
            int partitionEndIndex = 1;
            for (int me = meStartIndex; me <= meEndIndex; me++)
            {
                for (int partition = partitionStartIndex; partition <= partitionEndIndex; partition++)
                {
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCELOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "3DLOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "ROTATION");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SPIN");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "AXIS");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "ASPECT");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SKEW");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "PERSPECTIVE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "2DLOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "PRIMARYGOAL");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SECONDARYGOAL");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "LOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "SIZE_LOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "3D_LOCATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "ROTATE");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "SPIN");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "AXIS");
                    this.Populate2DPMTransformModeDelegPart(surfaceType, POPType, me, partition, "SOURCE", "LOCATE");
                }
            }
        }

        /// <summary>
        /// eDPM has no ME dimension: 6 channels times 12 functions gives 72 entries, plus 2
        /// partitions times 12 functions gives 24.
        /// </summary>
        private void PopulateeDPMTransformModeDelegs(string surfaceType, string POPType)
        {
            int channelStartIndex = 0;
            int channelEndIndex = 5;

            for (int channel = channelStartIndex; channel <= channelEndIndex; channel++)
            {
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCELOCATE");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "3DLOCATE");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "ROTATION");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "SPIN");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "AXIS");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "ASPECT");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "SKEW");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "PERSPECTIVE");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "2DLOCATE");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "PRIMARYGOAL");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "SECONDARYGOAL");
                this.PopulateeDPMTransformModeDeleg(surfaceType, POPType, channel, "LOCATE");
            }

            int partitionStartIndex = 0;
            int partitionEndIndex = 1;

            for (int partition = partitionStartIndex; partition <= partitionEndIndex; partition++)
            {
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCELOCATE");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "3DLOCATE");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "ROTATION");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "SPIN");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "AXIS");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "ASPECT");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "SKEW");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "PERSPECTIVE");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "2DLOCATE");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "PRIMARYGOAL");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "SECONDARYGOAL");
                this.PopulateeDPMTransformModeDelegPart(surfaceType, POPType, partition, "LOCATE");
            }
        }

        /// <summary>
        /// 6 channels times 24 functions gives 144 entries, plus 2 partitions times 24 functions
        /// gives 48.
        /// </summary>
        private void PopulateeDPMiDPMTransformModeDelegs(string surfaceType, string POPType)
        {
            int channelStartIndex = 0;
            int channelEndIndex = 5;

            for (int channel = channelStartIndex; channel <= channelEndIndex; channel++)
            {
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCELOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "3DLOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "ROTATION");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SPIN");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "AXIS");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "ASPECT");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SKEW");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "PERSPECTIVE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "2DLOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "PRIMARYGOAL");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SECONDARYGOAL");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "SIZE_LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "3D_LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "ROTATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "SPIN");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "AXIS");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "SIZE_LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "3D_LOCATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "ROTATE");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "SPIN");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "AXIS");
                this.PopulateeDPMiDPMTransformModeDeleg(surfaceType, POPType, channel, "TARGET", "LOCATE");
            }

            int partitionStartIndex = 0;
            int partitionEndIndex = 1;

            for (int partition = partitionStartIndex; partition <= partitionEndIndex; partition++)
            {
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCELOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "3DLOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "ROTATION");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SPIN");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "AXIS");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "ASPECT");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SKEW");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "PERSPECTIVE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "2DLOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "PRIMARYGOAL");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SECONDARYGOAL");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "SIZE_LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "3D_LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "ROTATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "SPIN");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "AXIS");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "SIZE_LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "3D_LOCATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "ROTATE");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "SPIN");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "AXIS");
                this.PopulateeDPMiDPMTransformModeDelegPart(surfaceType, POPType, partition, "TARGET", "LOCATE");
            }
        }

        /// <summary>
        /// 6 channels times 18 functions gives 108 entries, plus 2 partitions times 18 functions
        /// gives 36.
        /// </summary>
        private void PopulateeDPM2DPMTransformModeDelegs(string surfaceType, string POPType)
        {
            int channelStartIndex = 0;
            int channelEndIndex = 5;

            for (int channel = channelStartIndex; channel <= channelEndIndex; channel++)
            {
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCELOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "3DLOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "ROTATION");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SPIN");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "AXIS");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "ASPECT");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SKEW");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "PERSPECTIVE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "2DLOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "PRIMARYGOAL");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SECONDARYGOAL");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "LOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "SIZE_LOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "3D_LOCATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "ROTATE");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "SPIN");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "AXIS");
                this.PopulateeDPM2DPMTransformModeDeleg(surfaceType, POPType, channel, "SOURCE", "LOCATE");
            }

            int partitionStartIndex = 0;
            int partitionEndIndex = 1;

            for (int partition = partitionStartIndex; partition <= partitionEndIndex; partition++)
            {
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCELOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "3DLOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "ROTATION");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SPIN");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "AXIS");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "ASPECT");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SKEW");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "PERSPECTIVE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "2DLOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "PRIMARYGOAL");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SECONDARYGOAL");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "LOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "SIZE_LOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "3D_LOCATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "ROTATE");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "SPIN");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "AXIS");
                this.PopulateeDPM2DPMTransformModeDelegPart(surfaceType, POPType, partition, "SOURCE", "LOCATE");
            }
        }

        #region iDPM ME / Background
        /// <summary>
        /// Builds one keyer transform entry. The TID carries the concrete ME and keyer, while
        /// TIDSubscription is the shared range pattern. For example, surface MISS1, MENUOPEN, ME0,
        /// keyerIndex 0 and SPIN produce TID "MISS1.MENUOPEN.IDPM.ME0.KEY1.SPIN", subscription
        /// "MISS1.MENUOPEN.IDPM.ME[me:0-4].KEY[key:1-6].SPIN", and DID kDIDME4Keyer1.
        /// </summary>
        private void PopulateiDPMTransformModeDeleg(string surfaceType, string sPOPType, int meIndex, int keyerIndex, string function)
        {
            //main
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;
            // The range text is rebuilt identically on every call, so all MEs and keyers for one
            // function share a single subscription string.
            string tid = surfaceType + "." + sPOPType + ".IDPM.ME[me:" + meStartIndex + "-" + meEndIndex + "].KEY[key:" + (keyerStartIndex + 1) + "-" + (keyerEndIndex + 1) + "]." + function;

            //popdelegation
            string me = meIndex.ToString();
            // The keyer index is 0-based but TIDs and DID names use 1 to 6.
            string keyer = (keyerIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.ME" + me + ".KEY" + keyer + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", GetMEDIDIndex(meIndex), keyerIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup2 = "KEY";

            // Only the exact mode word "MENUOPEN" gives DPOP; anything else, including
            // "MENUDELEG", gives SPOP.
            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            // The surface is taken from the TID prefix, not from surfaceType directly. Both agree
            // here because the TID starts with surfaceType.
            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            keyer = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        /// <summary>
        /// Aliases are normalized before the TIDs are built, so both the TID and ParameterGroup1
        /// use the canonical name. For example, "SIZE_LOCATE" becomes "SOURCELOCATE" and "ROTATE"
        /// becomes "ROTATION".
        /// </summary>
        private void PopulateiDPMTransformModeDeleg(string surfaceType, string sPOPType, int meIndex, int keyerIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;
            string tid = surfaceType + "." + sPOPType + ".IDPM.ME[me:" + meStartIndex + "-" + meEndIndex + "].KEY[key:" + (keyerStartIndex + 1) + "-" + (keyerEndIndex + 1) + "]." + field + "." + function;

            //popdelegation
            string me = meIndex.ToString();
            string keyer = (keyerIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.ME" + me + ".KEY" + keyer + "." + field + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", GetMEDIDIndex(meIndex), keyerIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup2 = "KEY";
            // ParameterGroup3 is set only when the field names SOURCE or TARGET; otherwise it
            // keeps the SubDelegation default.
            if(field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";
            subDelegation.ParameterGroup6 = "IDPM";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            keyer = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        /// <summary>
        /// Like the iDPM keyer entry, but tagged "2DPM" in ParameterGroup6 and TID. The MenuID is
        /// still the iDPM transform menu.
        /// </summary>
        private void Populate2DPMTransformModeDeleg(string surfaceType, string sPOPType, int meIndex, int keyerIndex, string function)
        {
            //main
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;
            string tid = surfaceType + "." + sPOPType + ".2DPM.ME[me:" + meStartIndex + "-" + meEndIndex + "].KEY[key:" + (keyerStartIndex + 1) + "-" + (keyerEndIndex + 1) + "]." + function;

            //popdelegation
            string me = meIndex.ToString();
            string keyer = (keyerIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.ME" + me + ".KEY" + keyer + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", GetMEDIDIndex(meIndex), keyerIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup6 = "2DPM";
            subDelegation.ParameterGroup2 = "KEY";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            keyer = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void Populate2DPMTransformModeDeleg(string surfaceType, string sPOPType, int meIndex, int keyerIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main
            int meStartIndex = 0;
            int meEndIndex = 4;
            int keyerStartIndex = 0;
            int keyerEndIndex = 5;
            
            string tid = surfaceType + "." + sPOPType + ".2DPM.ME[me:" + meStartIndex + "-" + meEndIndex + "].KEY[key:" + (keyerStartIndex + 1) + "-" + (keyerEndIndex + 1) + "]." + field + "." + function;
            
            //popdelegation
            string me = meIndex.ToString();
            string keyer = (keyerIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.ME" + me + ".KEY" + keyer + "." + field + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", GetMEDIDIndex(meIndex), keyerIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup2 = "KEY";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";
            subDelegation.ParameterGroup6 = "2DPM";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            keyer = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        /// <summary>
        /// Panel ME 0 maps to device index 4 and panel ME 4 to 5; 1 to 3 pass through unchanged. For
        /// example, 0 gives 4, 3 gives 3 and 4 gives 5.
        /// </summary>
        private int GetMEDIDIndex(int meIndex)
        {
            //PGM is at index 0 and, in DIDs, is 4
            if (meIndex == 0)
                return 4;
            else if (meIndex == 4)
                return 5;

            return meIndex;
        }

        /// <summary>
        /// Partition entries address a whole ME rather than a keyer. Partition 0 becomes PRIMGLOBAL
        /// with DID ...Partition1, and partition 1 becomes SECGLOBAL with ...Partition2. Any other
        /// index leaves the segment empty, producing "..ME0..FUNC".
        /// </summary>
        private void PopulateiDPMTransformModeDelegPart(string surfaceType, string sPOPType, int meIndex, int partitionIndex, string function)
        {
            //main tid
            string me = meIndex.ToString();
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            int meStartIndex = 0;
            int meEndIndex = 4;
            string tid = surfaceType + "." + sPOPType + ".IDPM.ME[me:" + meStartIndex + "-" + meEndIndex + "]." + partition + "." + function;

            //popdelegation tid
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.ME" + me + "." + partition + "." + function;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            // For example, ME0 and partition 1 give kDIDME4Partition2.
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}", GetMEDIDIndex(meIndex), partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup6 = "IDPM";

            subDelegation.ParameterGroup2 = "PART";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            partition = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void PopulateiDPMTransformModeDelegPart(string surfaceType, string sPOPType, int meIndex, int partitionIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main tid
            string me = meIndex.ToString();
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            int meStartIndex = 0;
            int meEndIndex = 4;
            string tid = surfaceType + "." + sPOPType + ".IDPM.ME[me:" + meStartIndex + "-" + meEndIndex + "]." + partition + "." + field + "." + function;

            //popdelegation tid
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.ME" + me + "." + partition + "." + field + "." + function;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}", GetMEDIDIndex(meIndex), partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup2 = "PART";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";
            subDelegation.ParameterGroup6 = "IDPM";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            partition = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void Populate2DPMTransformModeDelegPart(string surfaceType, string sPOPType, int meIndex, int partitionIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main tid
            string me = meIndex.ToString();
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            int meStartIndex = 0;
            int meEndIndex = 4;
            string tid = surfaceType + "." + sPOPType + ".2DPM.ME[me:" + meStartIndex + "-" + meEndIndex + "]." + partition + "." + field + "." + function;
            
            //popdelegation tid
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.ME" + me + "." + partition + "." + field + "." + function;
            
            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}", GetMEDIDIndex(meIndex), partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup2 = "PART";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";
            subDelegation.ParameterGroup6 = "2DPM";
            
            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;
            
            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;
            
            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            partition = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void Populate2DPMTransformModeDelegPart(string surfaceType, string sPOPType, int meIndex, int partitionIndex, string function)
        {
            //main tid
            string me = meIndex.ToString();
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            int meStartIndex = 0;
            int meEndIndex = 4;
            string tid = surfaceType + "." + sPOPType + ".2DPM.ME[me:" + meStartIndex + "-" + meEndIndex + "]." + partition + "." + function;
            
            //popdelegation tid
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.ME" + me + "." + partition + "." + function;
            
            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}", GetMEDIDIndex(meIndex), partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ME = GetMEDIDIndex(meIndex);
            subDelegation.ParameterGroup6 = "2DPM";

            subDelegation.ParameterGroup2 = "PART";
            
            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;
            
            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "SWR:iDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            tid = null;
            me = null;
            partition = null;
            popDelegationTID = null;
            tidSplit = null;
        }
        #endregion

        #region eDPM
        /// <summary>
        /// eDPM partition entries have no ME or channel range, so the subscription TID is identical
        /// to the entry TID. The DID is always taken from EDPM1, for example partition 0 gives
        /// kDIDEDPM1Partition1.
        /// </summary>
        private void PopulateeDPMTransformModeDelegPart(string surfaceType, string sPOPType, int partitionIndex, string function)
        {
            //main tid
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            string tid = surfaceType + "." + sPOPType + ".EDPM." + partition + "." + function;

            //popdelegation tid
            string popDelegationTID = tid;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Partition{0}", partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup2 = "PART";
            subDelegation.ParameterGroup6 = "IDPM";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            partition = null;
            tid = null;
            tidSplit = null;
        }

        private void PopulateeDPMiDPMTransformModeDelegPart(string surfaceType, string sPOPType, int partitionIndex, string function)
        {
            //main tid
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            string tid = surfaceType + "." + sPOPType + ".IDPM.EDPM." + partition + "." + function;

            //popdelegation tid
            string popDelegationTID = tid;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Partition{0}", partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "IDPM";
            subDelegation.ParameterGroup2 = "PART";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            partition = null;
            tid = null;
            tidSplit = null;
        }

        private void PopulateeDPMiDPMTransformModeDelegPart(string surfaceType, string sPOPType, int partitionIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main tid
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            string tid = surfaceType + "." + sPOPType + ".IDPM.EDPM." + partition + "." + field + "." + function;

            //popdelegation tid
            string popDelegationTID = tid;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Partition{0}", partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "IDPM";
            subDelegation.ParameterGroup2 = "PART";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            partition = null;
            tid = null;
            tidSplit = null;
        }

        private void PopulateeDPM2DPMTransformModeDelegPart(string surfaceType, string sPOPType, int partitionIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main tid
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            string tid = surfaceType + "." + sPOPType + ".2DPM.EDPM." + partition + "." + field + "." + function;

            //popdelegation tid
            string popDelegationTID = tid;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Partition{0}", partitionIndex+1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "2DPM";
            subDelegation.ParameterGroup2 = "PART";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            partition = null;
            tid = null;
            tidSplit = null;
        }

        private void PopulateeDPM2DPMTransformModeDelegPart(string surfaceType, string sPOPType, int partitionIndex, string function)
        {
            //main tid
            string partition = string.Empty;
            if (partitionIndex == 0)
                partition = "PRIMGLOBAL";
            else if (partitionIndex == 1)
                partition = "SECGLOBAL";
            string tid = surfaceType + "." + sPOPType + ".2DPM.EDPM." + partition + "." + function;

            //popdelegation tid
            string popDelegationTID = tid;

            //subdelegation
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Partition{0}", partitionIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "2DPM";

            subDelegation.ParameterGroup2 = "PART";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";

            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = tid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            partition = null;
            tid = null;
            tidSplit = null;
        }

        /// <summary>
        /// Channel entries use 1-based channel numbers in both TID and DID. For example,
        /// channelIndex 2 gives "...EDPM.CHANNEL3.FUNC" and kDIDEDPM1Channel3. All six channels
        /// share the "CHANNEL[channel:1-6]" subscription.
        /// </summary>
        private void PopulateeDPMTransformModeDeleg(string surfaceType, string sPOPType, int channelIndex, string function)
        {
            //main
            int channelStartIndex = 0;
            int channelEndIndex = 5;
            string maintid = surfaceType + "." + sPOPType + ".EDPM.CHANNEL[channel:" + (channelStartIndex + 1) + "-" + (channelEndIndex + 1) + "]." + function;
            
            //popdelegation
            string channel = (channelIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".EDPM.CHANNEL" + channel + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", channelIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup2 = "KEY";
            subDelegation.ParameterGroup6 = "IDPM";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = maintid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            maintid = null;
            channel = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void PopulateeDPMiDPMTransformModeDeleg(string surfaceType, string sPOPType, int channelIndex, string function)
        {
            //main
            int channelStartIndex = 0;
            int channelEndIndex = 5;
            string maintid = surfaceType + "." + sPOPType + ".IDPM.EDPM.CHANNEL[channel:" + (channelStartIndex + 1) + "-" + (channelEndIndex + 1) + "]." + function;

            //popdelegation
            string channel = (channelIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.EDPM.CHANNEL" + channel + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", channelIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "IDPM";
            subDelegation.ParameterGroup2 = "KEY";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = maintid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            maintid = null;
            channel = null;
            popDelegationTID = null;
            tidSplit = null;
        }

        private void PopulateeDPMiDPMTransformModeDeleg(string surfaceType, string sPOPType, int channelIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main
            int channelStartIndex = 0;
            int channelEndIndex = 5;
            string maintid = surfaceType + "." + sPOPType + ".IDPM.EDPM.CHANNEL[channel:" + (channelStartIndex + 1) + "-" + (channelEndIndex + 1) + "]." + field + "." + function;

            //popdelegation
            string channel = (channelIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".IDPM.EDPM.CHANNEL" + channel + "." + field + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", channelIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "IDPM";
            subDelegation.ParameterGroup2 = "KEY";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = maintid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            maintid = null;
            channel = null;
            popDelegationTID = null;
            tidSplit = null;
        }


        private void PopulateeDPM2DPMTransformModeDeleg(string surfaceType, string sPOPType, int channelIndex, string function)
        {
            //main
            int channelStartIndex = 0;
            int channelEndIndex = 5;
            string maintid = surfaceType + "." + sPOPType + ".2DPM.EDPM.CHANNEL[channel:" + (channelStartIndex + 1) + "-" + (channelEndIndex + 1) + "]." + function;

            //popdelegation
            string channel = (channelIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.EDPM.CHANNEL" + channel + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", channelIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "2DPM";
            subDelegation.ParameterGroup2 = "KEY";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = maintid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            maintid = null;
            channel = null;
            popDelegationTID = null;
            tidSplit = null;
        }


        private void PopulateeDPM2DPMTransformModeDeleg(string surfaceType, string sPOPType, int channelIndex, string field, string function)
        {
            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            //main
            int channelStartIndex = 0;
            int channelEndIndex = 5;
            string maintid = surfaceType + "." + sPOPType + ".2DPM.EDPM.CHANNEL[channel:" + (channelStartIndex + 1) + "-" + (channelEndIndex + 1) + "]." + field + "." + function;

            //popdelegation
            string channel = (channelIndex + 1).ToString();
            string popDelegationTID = surfaceType + "." + sPOPType + ".2DPM.EDPM.CHANNEL" + channel + "." + field + "." + function;
            SubDelegation subDelegation = new SubDelegation();
            subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", channelIndex + 1));
            subDelegation.ParameterGroup1 = function;
            subDelegation.ParameterGroup6 = "2DPM";
            subDelegation.ParameterGroup2 = "KEY";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";

            POPType popType = POPType.SPOP; //default
            if (sPOPType.Equals("MENUOPEN"))
                popType = POPType.DPOP;

            POPDelegation popDelegation = new POPDelegation(popDelegationTID, popType);
            popDelegation.MenuID = "eDPM:eDPM:Transform";
            popDelegation.SubDelegation = subDelegation;
            popDelegation.TIDSubscription = maintid;

            string[] tidSplit = popDelegationTID.Split('.');
            if (tidSplit[0] == "MISS")
            {
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS1")
            {
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            }
            else if (tidSplit[0] == "MISS2")
            {
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            maintid = null;
            channel = null;
            popDelegationTID = null;
            tidSplit = null;
        }


        #endregion
        #endregion
        /// <summary>
        /// Keyer mode menus for ME0 to ME4 and keyers 1 to 6, 30 entries per surface. All of them
        /// share one range-pattern subscription TID.
        /// </summary>
        private void PopulateKeyerModeDeleg(string surfaceType)
        {
            int keyers = 4;
            // keyers holds 4 but is used as the upper ME bound in the pattern, giving
            // "ME[me:0-4]".
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].MODE";

            for (int me = 0; me < 5; me++)
                for (int keyer = 1; keyer <= 6; keyer++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + me + ".KEY" + keyer + ".MODE";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Keyer:Mode";

                    // Panel-to-device ME mapping used by these populators: 0 becomes 4, 4 becomes
                    // 5, and 1 to 3 stay unchanged. For example, ME4 KEY2 gives kDIDME5Keyer2.
                    int meIndex = me;
                    if (me == 0)
                        meIndex = 4;
                    else if (me == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, keyer));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    // Filed by surfaceType itself; a value other than the three surface names
                    // stores nothing.
                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }
  
        private void PopulateKeyerChromaKey(string surfaceType)
        {
            int keyers = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].CHROMAKEY";

            for (int me = 0; me < 5; me++)
                for (int keyer = 1; keyer <= 6; keyer++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + me + ".KEY" + keyer + ".CHROMAKEY";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Keyer:Mode";

                    int meIndex = me;
                    if (me == 0)
                        meIndex = 4;
                    else if (me == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();

                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, keyer));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }

        /// <summary>
        /// Builds the same keyer grid as the mode entries with a ".PRIORITY" suffix.
        /// </summary>
        private void PopulateKeyerPriority(string surfaceType)
        {
            int keyers = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].PRIORITY";

            for (int me = 0; me < 5; me++)
                for (int keyer = 1; keyer <= 6; keyer++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + me + ".KEY" + keyer + ".PRIORITY";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Keyer:Mode";

                    int meIndex = me;
                    if (me == 0)
                        meIndex = 4;
                    else if (me == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, keyer));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }

        private void PopulateKeyerWipe(string surfaceType)
        {
            int keyers = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].WIPE";

            for (int me = 0; me < 5; me++)
                for (int keyer = 1; keyer <= 6; keyer++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + me + ".KEY" + keyer + ".WIPE";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = me;
                    if (me == 0)
                        meIndex = 4;
                    else if (me == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, keyer));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }

        /// <summary>
        /// Primary (partition 1) wipe mode menus: 5 MEs times 2 wipes. For example, ME0 WIPE2 gives
        /// kDIDME4Partition1TransWipe2.
        /// </summary>
        private void PopulateWipeModePriDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].PRIMARY.WIPE[wipe:1-2].MODE";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".PRIMARY.WIPE" + j.ToString() + ".MODE";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        /// <summary>
        /// Secondary variant; identical except partition 2 in the DID.
        /// </summary>
        private void PopulateWipeModeSecDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].SECONDARY.WIPE[wipe:1-2].MODE";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".SECONDARY.WIPE" + j.ToString() + ".MODE";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 2, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        /// <summary>
        /// ME mode entries target the whole ME device, for example ME0 gives kDIDME4.
        /// </summary>
        private void PopulateMEModeDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].MODE";
            
            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".MODE";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:ME:Mode";
                
                SubDelegation subDelegation = new SubDelegation();
                int index = i;
                if (i == 0)
                    index = 4;
                else if (i == 4)
                    index = 5;

                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}", index));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }

        /// <summary>
        /// Channels 1 to 6 of eDPM open the eDPM keyer mode menu.
        /// </summary>
        private void PopulateChannelMultiFunctionDeleg(string surfaceType)
        {
            int channelIndex = 6;
            string tid = surfaceType + ".MENUOPEN.EDPM.CHANNEL[channel:1-" + channelIndex + "].MODE";

            for (int i = 1; i <= 6; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.EDPM.CHANNEL" + i.ToString() + ".MODE";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "eDPM:Keyer:Mode";

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", i));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }

        /// <summary>
        /// The TID has no function suffix, for example "MISS1.MENUOPEN.ME2", and opens the ME mode
        /// menu.
        /// </summary>
        private void PopulateMEModeMultiFunctionDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "]";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString();
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:ME:Mode";

                SubDelegation subDelegation = new SubDelegation();
                int index = i;
                if (i == 0)
                    index = 4;
                else if (i == 4)
                    index = 5;

                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}", index));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }

        private void PopulateEMEMDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.EMEM.ME[me:0-" + me.ToString() + "]";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.EMEM.ME" + i.ToString();
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:E_MEM_Timeline:Timeline_Edit";

                SubDelegation subDelegation = new SubDelegation();
                int index = i;
                if (i == 0)
                    index = 4;
                else if (i == 4)
                    index = 5;

                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}", index));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }
        
        private void PopulateMEVidProc_Key(string surfaceType)
        {
             int keyers = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].VIDEO_PROC";

            for (int i = 0; i < 5; i++)
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i + ".KEY" + j + ".VIDEO_PROC";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:ME:Video_Proc";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, j));
                    subDelegation.SpopType = "ME & Keyer";
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }

        }
        
        /// <summary>
        /// One entry per ME and background, with the background suffix taken from bkgdDic. For
        /// example, ME1 with background 0 gives TID "...MENUOPEN.ME1.BGDA.VIDEO_PROC" and
        /// subscription "...ME[me:0-4].BGDA.VIDEO_PROC". Frame.Instance.NumberOfBackground must not
        /// exceed 6, or the lookup throws.
        /// </summary>
        private void PopulateMEVidProc_Background(string surfaceType)
        {
            int keyers = 4;
            string tid = string.Empty;

            for (int i = 0; i < 5; i++)
                for (int k = 0; k < Frame.Instance.NumberOfBackground; k++)
                {
                    string popDelegationTID = string.Format("{0}.MENUOPEN.ME{1}{2}.VIDEO_PROC", surfaceType, i.ToString(), bkgdDic[k]);
                    tid = string.Format("{0}.MENUOPEN.ME[me:0-{1}]{2}.VIDEO_PROC", surfaceType, keyers.ToString(), bkgdDic[k]);

                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:ME:Video_Proc";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}", meIndex));
                    subDelegation.SpopType = "ME & Background";
                    // Background keeps the 0-based index k, not the suffix.
                    subDelegation.Background = k;
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }

        /// <summary>
        /// Aux buses 1 to 64, all sharing one range subscription. There is no DID; SpopType "Aux
        /// Only" identifies them.
        /// </summary>
        private void PopulateMEVidProc_Aux(string surfaceType)
        {
            string tid = surfaceType + ".MENUOPEN.AUX[aux:1-64].VIDEO_PROC";

            for (int i = 1; i < 65; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.AUX" + i.ToString() + ".VIDEO_PROC";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:ME:Video_Proc";

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.SpopType = "Aux Only";
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }

        private void PopulateMatchDef(string surfaceType)
        {
            int meIndex = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + meIndex + "].MATCH_DEF";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".MATCH_DEF";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:Source_Ops:Set_Match_Def";

                SubDelegation subDelegation = new SubDelegation();
                int index = i;
                if (i == 0)
                    index = 4;
                else if (i == 4)
                    index = 5;

                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}", index));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

        }

        /// <summary>
        /// Aux match-definition entries have no SubDelegation assigned here.
        /// </summary>
        private void PopulateMatchDef_Aux(string surfaceType)
        {
            string tid = surfaceType + ".MENUOPEN.AUX[aux:1-64].MATCH_DEF";

            for (int i = 1; i < 65; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.AUX" + i.ToString() + ".MATCH_DEF";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:Source_Ops:Set_Match_Def";
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }
        
        /// <summary>
        /// The ME passed to the safe-title prefs uses its own mapping: ME0 gives 4, ME1 to ME3 give
        /// 0 to 2, and ME4 gives 3. Switched preview is added afterwards with ME 5.
        /// </summary>
        private void PopulateSafeTitle(string surfaceType)
        {
            int keyers = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + keyers + "].SAFE_TITLE";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".SAFE_TITLE";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:User_Setups:Suite_Prefs";

                SubDelegation subDelegation = new SubDelegation();
                int temp = i - 1;
                if (i == 0)
                    temp = 4;
                else if (i == 4)
                    temp = 3;

                subDelegation.ParameterGroup1 = "SWR:User_Setups:Suite_Prefs:SafeTitle";
                subDelegation.ME = temp;

                popDelegation.SubDelegation = subDelegation;

                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

            // Called from here rather than from PopulatePOPDelegationsFunc, so the
            // switched-preview entry exists only because safe title is populated.
            PopulateSwitchPreview(surfaceType);
        }

        private void PopulateSwitchPreview(string surfaceType)
        {
            string tid = surfaceType + ".MENUOPEN.SWITCHED_PREVIEW.SAFE_TITLE";

            POPDelegation popDelegation = new POPDelegation(tid, POPType.DPOP);
            popDelegation.MenuID = "SWR:User_Setups:Suite_Prefs";

            SubDelegation subDelegation = new SubDelegation();
            subDelegation.ParameterGroup1 = "SWR:User_Setups:Suite_Prefs:SafeTitle";
            subDelegation.ME = 5;

            popDelegation.SubDelegation = subDelegation;

            popDelegation.TIDSubscription = tid;

            if (surfaceType == "MISS")
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS1")
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS2")
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
        }

        /// <summary>
        /// A single entry, not a range, so the TID doubles as its subscription.
        /// </summary>
        private void PopulateSourceMemory(string surfaceType)
        {
            string tid = surfaceType + ".MENUOPEN.SOURCE_MEMORY";

            POPDelegation popDelegation = new POPDelegation(tid, POPType.DPOP);
            popDelegation.MenuID = "SWR:User_Setups:Suite_Prefs";

            SubDelegation subDelegation = new SubDelegation();
            subDelegation.ParameterGroup1 = "SWR:User_Setups:Suite_Prefs:SourceMemory";

            popDelegation.SubDelegation = subDelegation;

            popDelegation.TIDSubscription = tid;

            if (surfaceType == "MISS")
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS1")
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS2")
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
        }

        private void PopulateWipePriPatternDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].PRIMARY.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".PRIMARY.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateWipeSecPatternDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].SECONDARY.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".SECONDARY.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 2, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }

            }
        }

        /// <summary>
        /// "BOTH" entries use partition 1 in the DID, the same target as the primary entries.
        /// </summary>
        private void PopulateWipeBothPatternDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].BOTH.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".BOTH.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        /// <summary>
        /// ME is set to the device index minus one: ME0 gives 3, ME1 gives 0 and ME4 gives 4. The
        /// DID uses "Part" rather than "Partition", for example kDIDME4Part1UserTrans6.
        /// </summary>
        private void PopulateUserPriTransitionDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].PRIMARY.USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".PRIMARY.USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part{1}UserTrans{2}", meIndex, 1, j));
                    subDelegation.ME = meIndex - 1;
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateUserSecTransitionDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].SECONDARY.USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".SECONDARY.USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part{1}UserTrans{2}", meIndex, 2, j));
                    subDelegation.ME = meIndex - 1;
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        /// <summary>
        /// The un-prefixed user transition always targets part 1.
        /// </summary>
        private void PopulateUserTransitionDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part1UserTrans{1}", meIndex, j));
                    subDelegation.ME = meIndex - 1;
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        /// <summary>
        /// Only keyer 1's DID is stored; the priority menu is per ME.
        /// </summary>
        private void PopulateKeyerPriorityDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUOPEN.ME[me:0-" + me.ToString() + "].KEYPRIORITY";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUOPEN.ME" + i.ToString() + ".KEYPRIORITY";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.DPOP);
                popDelegation.MenuID = "SWR:Keyer:Priority";

                int meIndex = i;
                if (i == 0)
                    meIndex = 4;
                else if (i == 4)
                    meIndex = 5;

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, 1));
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }       

        /// <summary>
        /// MENUDELEG keyer entries are SPOP with SpopType "All Keyers" and no MenuID, unlike the
        /// MENUOPEN keyer entries.
        /// </summary>
        private void PopulateKeyerSPOPDeleg(string surfaceType)
        {
            int keyers = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + keyers + "].KEY[key:1-" + 6 + "].MODE";

            for (int i = 0; i < 5; i++)
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i + ".KEY" + j + ".MODE";
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:Keyer:Mode";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Keyer{1}", meIndex, j));
                    subDelegation.SpopType = "All Keyers";
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
        }
        
        /// <summary>
        /// Keyer delegation without an ME. Keyer is stored 0-based: KEY1 gives 0 and KEY6 gives 5.
        /// </summary>
        private void PopulateKeyerMultiSPOPDeleg(string surfaceType)
        {
            int keyerIndex = 6;
            string tid = surfaceType + ".MENUDELEG.KEY[key:1-" + keyerIndex + "].MODE";

            for (int i = 1; i <= 6; i++)
            {
                string popDelegationTID = surfaceType + ".MENUDELEG.KEY" + i + ".MODE";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.Keyer = i - 1;
                subDelegation.SpopType = "Keyer Only";
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

        }

        /// <summary>
        /// Here Keyer holds the 1-based channel number (1 to 6), unlike the 0-based value in
        /// PopulateKeyerMultiSPOPDeleg.
        /// </summary>
        private void PopulateChannelMultiSPOPDeleg(string surfaceType)
        {
            int channelIndex = 6;
            string tid = surfaceType + ".MENUDELEG.EDPM.CHANNEL[channel:1-" + channelIndex + "].MODE";

            for (int i = 1; i <= 6; i++)
            {
                string popDelegationTID = surfaceType + ".MENUDELEG.EDPM.CHANNEL" + i + ".MODE";
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDEDPM1Channel{0}", i));
                subDelegation.Keyer = i;
                subDelegation.SpopType = "Channel Only";
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

        }

        /// <summary>
        /// Bus indices run 0 to NumberOfBackground minus 1. For example, 4 backgrounds give
        /// subscription "...BUS[bus:0-3]" and TIDs BUS0 to BUS3. With zero backgrounds no entries
        /// are made, and the pattern reads "BUS[bus:0--1]".
        /// </summary>
        private void PopulateBackgroundSPOPDeleg(string surfaceType)
        {
            int bg = Frame.Instance.NumberOfBackground - 1;
            string tid = surfaceType + ".MENUDELEG.BUSDELEG.BUS[bus:0-" + bg + "]";

            for (int i = 0; i < Frame.Instance.NumberOfBackground; i++)
            {
                string popDelegationTID = surfaceType + ".MENUDELEG.BUSDELEG.BUS" + i.ToString();
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);

                SubDelegation subDelegation = new SubDelegation();
                subDelegation.Background = i;
                subDelegation.SpopType = "Background Only";
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }
        }

        /// <summary>
        /// ME-only delegation mapping: ME0 gives 3, ME1 to ME3 give 0 to 2, and ME4 gives 4.
        /// </summary>
        private void PopulateMESPOPDeleg(string surfaceType)
        {
            int index = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + index + "]";

            for (int i = 0; i < 5; i++)
            {
                string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i;
                POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);

                SubDelegation subDelegation = new SubDelegation();
                int temp = i - 1;
                if (i == 0)
                    temp = 3;
                else if (i == 4)
                    temp = 4;
                subDelegation.ME = temp;
                subDelegation.SpopType = "ME Only";
                popDelegation.SubDelegation = subDelegation;
                popDelegation.TIDSubscription = tid;

                if (surfaceType == "MISS")
                    popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS1")
                    popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                else if (surfaceType == "MISS2")
                    popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
            }

        }
        
        private void PopulateUserTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me.ToString() + "].USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part1UserTrans{1}", meIndex, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateUserPriTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me.ToString() + "].PRIMARY.USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".PRIMARY.USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part{1}UserTrans{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateUserSecTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me + "].SECONDARY.USERTRANS[user:1-6]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".SECONDARY.USERTRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:ME:User_Trans";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Part{1}UserTrans{2}", meIndex, 2, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateWipePriTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me + "].PRIMARY.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".PRIMARY.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateWipeSecTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me + "].SECONDARY.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".SECONDARY.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 2, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateWipeBothTransSPOPDeleg(string surfaceType)
        {
            int me = 4;
            string tid = surfaceType + ".MENUDELEG.ME[me:0-" + me + "].BOTH.WIPETRANS[wipe:1-2]";

            for (int i = 0; i < 5; i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    string popDelegationTID = surfaceType + ".MENUDELEG.ME" + i.ToString() + ".BOTH.WIPETRANS" + j.ToString();
                    POPDelegation popDelegation = new POPDelegation(popDelegationTID, POPType.SPOP);
                    popDelegation.MenuID = "SWR:Wipes:Patterns";

                    int meIndex = i;
                    if (i == 0)
                        meIndex = 4;
                    else if (i == 4)
                        meIndex = 5;

                    SubDelegation subDelegation = new SubDelegation();
                    subDelegation.DID = (CplClient.E_DID)Enum.Parse(typeof(CplClient.E_DID), string.Format("kDIDME{0}Partition{1}TransWipe{2}", meIndex, 1, j));
                    popDelegation.SubDelegation = subDelegation;
                    popDelegation.TIDSubscription = tid;

                    if (surfaceType == "MISS")
                        popDelegationsMISS.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS1")
                        popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
                    else if (surfaceType == "MISS2")
                        popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
                }
            }
        }

        private void PopulateiDPMTransformSPOPDeleg(string surfaceType)
        {
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.SOURCE", "LOCATE");    
            
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM.TARGET", "LOCATE");

            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "ASPECT");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "SKEW");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "PERSPECTIVE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "2D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "CROP");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "CROP_SOFTNESS");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "SHADOW");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "SHADOW_COLOR");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "IDPM", "LOCATE");

            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM.SOURCE", "LOCATE");

            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "ASPECT");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "SKEW");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "PERSPECTIVE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "2D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "CROP");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "CROP_SOFTNESS");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "SHADOW");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "SHADOW_COLOR");
            PopulateTransformSPOPDeleg(surfaceType, "SWR", "2DPM", "LOCATE");
        }

        private void Populate2DPMTransformSPOPDeleg(string surfaceType)
        {
        }

        private void PopulateEDPMTransformSPOPDeleg(string surfaceType)
        {
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.SOURCE", "LOCATE");  
          
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM.TARGET", "LOCATE");

            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "ASPECT");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "SKEW");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "PERSPECTIVE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "2D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "CROP");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "CROP_SOFTNESS");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "SHADOW");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "SHADOW_COLOR");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "IDPM", "LOCATE");
            
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "SIZE_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "3D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "ROTATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "SPIN");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "AXIS");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM.SOURCE", "LOCATE");

            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "ASPECT");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "SKEW");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "PERSPECTIVE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "2D_LOCATE");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "CROP");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "CROP_SOFTNESS");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "SHADOW");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "SHADOW_COLOR");
            PopulateTransformSPOPDeleg(surfaceType, "EDPM", "2DPM", "LOCATE");

        }

        /// <summary>
        /// The TID is built before alias normalization, so it keeps the raw name (for example
        /// "...IDPM.SOURCE.SIZE_LOCATE") while ParameterGroup1 gets the canonical "SOURCELOCATE".
        /// menuType is not used in the body. ParameterGroup5 is set only when field contains "SWR"
        /// or "EDPM".
        /// </summary>
        private void PopulateTransformSPOPDeleg(string surfaceType, string menuType, string field, string function)
        {
            //tid
            string tid = surfaceType + ".MENUDELEG." + field + "." + function;

            //delegation
            POPDelegation popDelegation = new POPDelegation(tid, POPType.SPOP);

            if (function.Equals("SIZE_LOCATE"))
                function = "SOURCELOCATE";
            else if (function.Equals("3D_LOCATE"))
                function = "3DLOCATE";
            else if (function.Equals("2D_LOCATE"))
                function = "2DLOCATE";
            else if (function.Equals("ROTATE"))
                function = "ROTATION";

            SubDelegation subDelegation = new SubDelegation();
            subDelegation.ParameterGroup1 = function;
            subDelegation.SpopType = "Transform Only";
            if (field.Contains("SWR"))
                subDelegation.ParameterGroup5 = "SWR";
            else if (field.Contains("EDPM"))
                subDelegation.ParameterGroup5 = "eDPM";
            if (field.Contains("SOURCE"))
                subDelegation.ParameterGroup3 = "SOURCE";
            else if (field.Contains("TARGET"))
                subDelegation.ParameterGroup3 = "TARGET";
            popDelegation.SubDelegation = subDelegation;

            popDelegation.TIDSubscription = tid;

            if (surfaceType == "MISS")
                popDelegationsMISS.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS1")
                popDelegationsMISS1.Add(popDelegation.TID, popDelegation);
            else if (surfaceType == "MISS2")
                popDelegationsMISS2.Add(popDelegation.TID, popDelegation);
        }

        private void SubscribeTID(string tid)
        {
            UCPPProviderFactory.PanelInstance.Subscribe(tid);
        }

        private void UnSubscribeTID(string tid)
        {
            UCPPProviderFactory.PanelInstance.UnSubscribe(tid);
        }

        /// <summary>
        /// Declaration order is MISS1, MISS2, MISS, so MISS1 is the default (zero) value of a fresh
        /// E_Workplace even though the constructor starts at MISS.
        /// </summary>
        public enum E_Workplace
        {
            MISS1,
            MISS2,
            MISS
        }

    }

}
