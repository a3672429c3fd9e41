/*
 * Turns the attachment dictionary into an array of Id/Data pairs for writing, and turns that array
 * back into a dictionary after reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.H3D
{
    [Serializable]
    internal class Attachment
    {
        public string Id;
        public object Data;
    }

    [Serializable]
    internal class AttachmentCollection
    {
        public Attachment[] Attachments;

        public AttachmentCollection(Dictionary<string, object> attachmentMap)
        {
            Attachments = attachmentMap.Select(kv => new Attachment { Id = kv.Key, Data = kv.Value }).ToArray();
        }

        public Dictionary<string, object> ToDictionary()
        {
            // Duplicate or null Ids in the array make ToDictionary throw.
            return Attachments.ToDictionary(a => a.Id, a => a.Data);
        }
    }
}
