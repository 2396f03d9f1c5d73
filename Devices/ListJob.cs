using System;
using System.Collections.Generic;
using CplClient;
using Devices.CplList;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Mirrors the device's job list for import and export transfers. jobList holds the raw items
    /// as received; itemList is rebuilt from it on list ready, change and clear.
    /// </summary>
    public class ListJob : ObservableListBase<ListJob.JobDispItem>
    {
        public class JobDispItem
        {
            public uint ImageID { get; set; }
            public uint FromImageID { get; set; }
            public uint Activity { get; set; }
            public uint State { get; set; }
            public uint LineRate { get; set; }
            public uint FrameRate { get; set; }
            public uint Elements { get; set; }
            public float Progress { get; set; }
            public uint Metadata { get; set; }
            public ushort ClipLength { get; set; }
            public string Path { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// The device's handle for the job. CHANGE and CLEAR notices find their item by this
            /// value, not by ImageID.
            /// </summary>
            public uint ItemHandle { get; set; }
            public uint NextItemHandle { get; set; }
            public ushort ItemStatus { get; set; }
            public ushort ItemSize { get; set; }
        }

        /// <summary>
        /// This subscriptions does not maintain the jobs lists.  The user control
        /// that handles this list should call the ClearItem functions.
        /// </summary>
        /// <param name="jobItem">The JobItem that was completed</param>
        public delegate void JobCompletedDeleg(JobItem jobItem); 
        /// <summary>
        /// Raised on GET_LIST_READY, not when the CLEAR notice arrives, so it fires only after the
        /// refreshed list is in place.
        /// </summary>
        public event JobCompletedDeleg JobCompleted;

        /// <summary>
        /// This subscriptions does not maintain the jobs lists.  The user control
        /// that handles this list should call the ClearItem functions.
        /// </summary>
        /// <param name="jobItem">The JobItem that was cancelled</param>
        public delegate void JobCancelledDeleg(JobItem jobItem); 
        public event JobCancelledDeleg JobCancelled;

        /// <summary>
        /// This subscriptions does not maintain the jobs lists.  The user control
        /// that handles this list should call the ClearItem functions.
        /// </summary>
        public delegate void JobListReadyDeleg(); 
        public event JobListReadyDeleg JobListReady;

        /// <summary>
        /// Holds the pending items between their CLEAR notices and the next GET_LIST_READY. Every
        /// item cleared before that point is reported, in the order its CLEAR arrived.
        /// </summary>
        private List<JobItem> completedItems = new List<JobItem>();
        private List<JobItem> cancelledItems = new List<JobItem>();

        private List<JobItem> jobList;

        public ListJob(E_LID lid, E_DID did, E_SubscribeFlags flag) : base(lid, did, flag)
        {
            listSub.ReceiveJobItemEvent += new CPLListSubscription.ReceiveJobItemHandler(OnReceiveJobItemEvent);
            ListReady += new EventHandler(OnJobItemListReady);

        }

        void OnJobItemListReady(object sender, EventArgs e)
        {
            try
            {
                ProcessJobItem();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        void OnReceiveJobItemEvent(object sender, JobItemEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    // Starts a fresh list for each refresh. GET_LIST_ITEM, CHANGE and CLEAR all
                    // assume jobList is non-null, so any of them arriving before the first
                    // GET_LIST_BEGIN throws and is only logged.
                    case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
                        if(jobList != null)
                        {
                            jobList.Clear();
                        }
                        jobList = new List<JobItem>();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                        // The base ListReady handler rebuilds itemList first, so subscribers to
                        // the events below see the updated display list.
                        OnListReady();

                        //Check that the jobs have been received before the list ready
                        //for such.
                        if (completedItems.Count > 0)
                        {
                            List<JobItem> completed = completedItems;
                            completedItems = new List<JobItem>();
                            foreach (JobItem item in completed)
                            {
                                if (JobCompleted != null)
                                {
                                    JobCompleted(item);
                                }
                            }
                        }

                        if (cancelledItems.Count > 0)
                        {
                            List<JobItem> cancelled = cancelledItems;
                            cancelledItems = new List<JobItem>();
                            foreach (JobItem item in cancelled)
                            {
                                if (JobCancelled != null)
                                {
                                    JobCancelled(item);
                                }
                            }
                        }

                        if (JobListReady != null)
                        {
                            JobListReady();
                        }
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_NEW:
                        jobList.Add(e.Item);
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_MODIFY:
                        for (int i=0; i<jobList.Count; i++)
                        {
                            // The loop keeps going after a match, so if a handle appears twice,
                            // every matching entry is replaced with the same new item.
                            if(jobList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                jobList.RemoveAt(i);
                                jobList.Insert(i, e.Item);
                            }
                        }
                        ProcessJobItem();
                        break;
                    case E_ListItemStatusStates.CPL_ITEM_DELETE:
                        for (int i=0; i<jobList.Count; i++)
                        {
                            if (jobList[i].ItemHandle == e.Item.ItemHandle)
                            {
                                //Job was removed.  See if this was for a "completed" or "cancelled"
                                //job.
                                if (jobList[i].Progress != -1.0f)
                                {
                                    completedItems.Add(jobList[i]);
                                }
                                else
                                {
                                    cancelledItems.Add(jobList[i]);
                                }

                                jobList.RemoveAt(i);
                                // Stops at the first match because the list has just shrunk at
                                // index i.
                                break;
                            }
                        }
                        ProcessJobItem();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the whole display list from jobList on every call, so per-item changes are not
        /// tracked. Username and password are copied to the display item as given.
        /// </summary>
        void ProcessJobItem()
        {
            itemList.Clear();
            foreach (JobItem ji in jobList)
            {
                var j = new JobDispItem();
                j.ItemHandle = ji.ItemHandle;
                j.NextItemHandle = ji.NewDataHandle;
                j.ItemSize = ji.ItemSize;
                j.ItemStatus = ji.ItemStatus;
                j.ImageID = ji.ImageID;
                j.FromImageID = ji.FromImageID;
                j.Activity = ji.Activity;
                j.State = ji.State;
                j.LineRate = ji.LineRate;
                j.FrameRate = ji.FrameRate;
                j.Elements = ji.Elements;
                j.Progress = ji.Progress;
                j.Metadata = ji.Metadata;
                j.ClipLength = ji.ClipLength;
                j.Path = ji.Path;
                j.Username = ji.User;
                j.Password = ji.Pass;
                j.Description = ji.Desc;

                itemList.Add(j);
            }
        }

        /// <summary>
        /// Add an item to the list, adds an item by assigning "1" to the JobItem.ItemStatus
        /// value.
        /// </summary>
        /// <param name="imageID"></param>
        /// <param name="fromImageID">If it is a re-import or re-export, this is the original local ID.</param>
        /// <param name="activity"></param>
        /// <param name="imagePath">If filesystem/local, this is the local path with filename.  If ftp, this
        /// is the ftp path with filename (sever_class is handled elsewhere).
        /// Example of local path: c:\test\image.mov
        /// Example of ftp path: ftp://10.64.21.98/test/text.mov
        /// </param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="clipLength"></param>
        /// <param name="elements"></param>
        /// <param name="description"></param>
        /// <param name="lineRate"></param>
        /// <param name="metadata"></param>
        public void AddItem(uint imageID, uint activity, string imagePath, string username, string password,
            ushort clipLength, E_Elements elements, string description, E_RefType lineRate, 
            E_VideoFrameRate frameRate, uint metadata, uint fromImageID, uint state)
        {
            JobItem ji = new JobItem();
            // Status 1 asks the device to add the job. Handle, size and next-data handle start at
            // 0 because the device assigns them; the new job appears here only when a later notice
            // arrives.
            ji.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_NEW;
            ji.ItemHandle = 0;
            ji.ItemSize = 0;
            ji.NewDataHandle = 0;
            ji.ImageID = imageID;
            ji.FromImageID = fromImageID;
            ji.Activity = activity;
            ji.Path = imagePath;
            ji.User = username;
            ji.Pass = password;
            ji.State = state;
            ji.Metadata = metadata;
            ji.ClipLength = clipLength;
            ji.Elements = (uint)elements;
            ji.Desc = description;
            ji.LineRate = (uint)lineRate;
            ji.FrameRate = (uint)frameRate;

            // The list is not changed here. The device's notices update jobList later.
            listSub.SetJobItem(this.DID, this.LID, 1, ji);
        }

        public void RemoveItem(uint imageID)
        {
            // Matches on ImageID, so with duplicate image IDs only the first job found is removed.
            // An unknown ID throws.
            JobItem ji = GetItem(imageID);

            if (ji != null)
            {
                // Status 3 asks the device to remove the job. The item's Progress is left as it
                // is, so the resulting CLEAR reports it as completed unless Progress is already
                // -1.
                ji.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;

                listSub.SetJobItem(this.DID, this.LID, 1, ji);
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// itemHandle is not used; the job is looked up by imageID. An unknown ID leaves ji null,
        /// so the next line throws a NullReferenceException.
        /// </summary>
        public void ModifyItem(int itemHandle, uint imageID, uint activity, string imagePath, string username, string password)
        {
            JobItem ji = GetItem(imageID);
            // Status 2 asks the device to change the job. Only the ID, activity, path and
            // credentials are replaced; every other field keeps its mirrored value.
            ji.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;

            ji.ImageID = imageID;
            ji.Activity = activity;
            ji.Path = imagePath;
            ji.User = username;
            ji.Pass = password;

            listSub.SetJobItem(this.DID, this.LID, 1, ji);
        }

        /// <summary>
        /// Sends a remove request for every job and returns them. Setting Progress to -1 makes each
        /// resulting CLEAR count as cancelled rather than completed. The local list is not emptied
        /// here; that waits for the device's CLEAR notices.
        /// </summary>
        public List<JobItem> ClearItems()
        {
            List<JobItem> lji = new List<JobItem>();
            foreach (JobItem ji in jobList)
            {
                ji.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;
                ji.Progress = -1.0f;
                listSub.SetJobItem(this.DID, this.LID, 1, ji);
                lji.Add(ji);
            }
            return lji;
        }

        JobItem GetItem(uint imageID)
        {
            foreach (JobItem ji in jobList)
            {
                if (ji.ImageID == imageID)
                    return ji;
            }

            return null;
        }
    }
}
