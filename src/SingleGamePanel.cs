/*
 * Panel that stores a post id; 0 means unset, both as the field's default and after UnsetPostId.
 */
using UnityEngine;

public class SingleGamePanel : Panel
{
    private Game game;

    private int postId;

    public void Initialization( Game game )
    {
        this.game = game;
    }

    public SingleGamePanel SetPostId( int id )
    {
        postId = id;

        return this;
    }

    public SingleGamePanel UnsetPostId()
    {
        postId = 0;

        return this;
    }

    public int GetPostId()
    {
        return postId;
    }
}
