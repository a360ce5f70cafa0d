using UnityEngine;

//回调类
public delegate void CallBack();
//关闭界面的回调函数
public delegate void Closeback();
