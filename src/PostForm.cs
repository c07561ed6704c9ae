using System;
using Talnovo.Web;
using UnityEngine;

/// <summary>
/// Form posted to url: SetFields gives the fields, SubmitForm posts them and hands the response
/// text to PostCallback, which subclasses override.
/// </summary>
public class PostForm : RemotePostRequest
{
    [HideInInspector]
    public Game game;

    public string url;

    public FormMessage formMessage;

    private PostFormField[] fields = new PostFormField[0];

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }

    public PostForm SetFields(PostFormField[] fields)
    {
        this.fields = fields;
        return this;
    }

    public PostForm SubmitForm()
    {
        Post(url, response => PostCallback(response), null,
            Array.ConvertAll(fields, field => new WebFormField { fieldName = field.name, fieldValue = field.text }));
        return this;
    }

    protected virtual PostForm PostCallback(string response)
    {
        return this;
    }
}
