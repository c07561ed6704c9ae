/*
 * Serializable record of one comment: id, post id, date and text strings, and its user.
 */
using System;
using UnityEngine;

namespace Talnovo.Data {
[Serializable]
public class CommentData {
    public int               ID;
    public int               post_id;
    public String            date;
    public String            content;
    public TalnovoUser       user;
}
}
