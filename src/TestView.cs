/*
 * Unity view that, in Start, creates a TestPresenter around itself and calls OnStart, later
 * forwarding OnDestroy; its IView methods have empty bodies.
 */
using UnityEngine;
using System.Xml.Schema;


//接口
public class TestView : MonoBehaviour, IView
{
    //初始化实例化对象
    TestPresenter testPresenter;
    void Start()
    {
        //实例化对象，并且将当前界面传递进去！
        testPresenter = new TestPresenter(this);
        //执行开始方法
        testPresenter.OnStart();
    }
    private void OnDestroy()
    {
        //执行结束方法
        testPresenter.OnDestroy();
    }

    public void HideLoading()
    {
    }

    public void ShowLoading()
    {
    }

    public void UpdateUI(TestModel model)
    {
    }
}
