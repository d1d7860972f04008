/*
 * Routes named events to delegate chains held by one lazily created shared instance. Listeners are
 * added under a string key, chained onto any already there, and fired by key with one optional
 * argument. There are two tables: one whose handlers return nothing and one whose handlers return
 * a bool. Only the first can be unsubscribed.
 */
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using UnityEngine;

class EventManager
{
    Dictionary<string, CallFun> callDic = new Dictionary<string, CallFun>();//返回值为空
    Dictionary<string, CallFun_1> callDic_1 = new Dictionary<string, CallFun_1>();//返回值哪里为true
    static EventManager _ins;
    public static EventManager getIns() {
        if (_ins == null) {
            _ins = new EventManager();
        }
        return _ins;
    }
    
    /// <summary>
    /// 添加一个监听事件
    /// </summary>
    /// <param name="str"></param>
    /// <param name="_call"></param>
    public void addEventListener(string str, CallFun _call)
    {
        if (!this.callDic.ContainsKey(str))
        {
            callDic.Add(str, _call);
        }
        else
        {
            // Delegate.Combine appends, so adding the same handler twice makes it run twice for
            // each fire.
            this.callDic[str] = (CallFun)Delegate.Combine(this.callDic[str], _call);
        }
    }
    public void addEventListener1(string str, CallFun_1 _call) {
        if (!this.callDic_1.ContainsKey(str)) {
            callDic_1.Add(str, _call);
        }
        else {
            this.callDic_1[str] = (CallFun_1)Delegate.Combine(this.callDic_1[str], _call);
        }
    }

    public void removeHandler(string str, CallFun _call)
    {
        if (this.callDic.ContainsKey(str))
        {
            this.callDic[str] = (CallFun)Delegate.Remove(this.callDic[str], _call);
            // Removing the last handler leaves null, so the key is dropped and excute falls to its
            // not-registered branch.
            if (this.callDic[str] == null)
            {
                this.callDic.Remove(str);
            }
        }
    }



    public void excute(string str, object obj = null)
    {
        if (this.callDic.ContainsKey(str))
        {
            this.callDic[str](obj);
        }
        else
        {
            Console.WriteLine("该事件没有注册");
        }
    }

    public bool excute_1(string str, object obj)
    {
        // Returns false when no handler is registered. With several handlers chained, the result
        // is the last handler's return value.
        return (this.callDic_1.ContainsKey(str) && this.callDic_1[str](obj));
    }
}
