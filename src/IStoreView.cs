using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店和背包接口.
/// </summary>
public  interface IStoreView : IBaseView{
    /// <summary>
    /// 获取背包数据
    /// </summary>
    void UpdatePackage(List<PackageProp> packageList);

    /// <summary>
    /// 获取商店数据
    /// </summary>
    void UpdateStore(List<StoreProp> storeList);

    /// <summary>
    /// Takes a single count, unlike the two list-based updates above.
    /// </summary>
    void UpdatePlayer(int count);
}
