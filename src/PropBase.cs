/*
 * Base for props: a PropType plus empty virtual hooks for getting, using and attacking.
 */
using UnityEngine;

public class PropBase 
{
    public PropType type;
    public virtual void OnGetProp()
    {

    }
    public virtual void OnUseProp()
    {

    }
    public virtual void OnPropAttack()
    {
        
    }

}
