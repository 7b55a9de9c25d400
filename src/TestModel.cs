using UnityEngine;
using System.Xml.Schema;


public class TestModel {
    public TestModel() { }

}


/// <summary>
/// OnStart and OnDestroy do nothing; only TestLogic calls back into the view.
/// </summary>
public class TestPresenter
{
    /// <summary>
    /// 接口对象；各个模块的Presenter不一样，所以在Presenter类里面不能直接实现逻辑处理了
    /// </summary>
    IView view;
    /// <summary>
    /// 有参构造方法
    /// </summary>
    /// <param name="view"></param>
    public TestPresenter(IView view)
    {
        this.view = view;
    }
    public void OnStart()
    {
   
    }
    public void OnDestroy()
    {
        

    }

    /// <summary>
    /// 模拟测试界面的方法； 执行这个方法，显示等待视图；
    /// 执行完成后，显示内容视图；
    /// </summary>
    /// <param name="o"></param>
    public void TestLogic(object o)
    {
        //显示等待状态
        this.view.ShowLoading();
        // Loading is shown and hidden within this one synchronous call, with the model built in
        // between.
        TestModel testModel = new TestModel();
        //隐藏等待状态
        this.view.HideLoading();
        //更新界面
        this.view.UpdateUI(testModel);

    }

}
