using UnityEngine;

public class PageFliper : MonoBehaviour
{
    public GameObject[] pages; // 페이지들을 배열로 관리
    private int nowPageNum; // 현재 페이지 번호

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        nowPageNum = 0; // 처음 시작할 때는 첫 번째 페이지를 보여줌
        // 현재 페이지만 보여주고 나머지 페이지는 숨김
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == nowPageNum);
        }
    }

    /// <summary>
    /// Wraps around: going left from page 0 shows the last page.
    /// </summary>
    public void LeftButton()
    {
        // 현재 페이지 숨기기
        pages[nowPageNum].SetActive(false);

        nowPageNum--;
        if (nowPageNum < 0) // 페이지 번호가 0 이하로 떨어지면 마지막 페이지로 순환
        {
            nowPageNum = pages.Length - 1;
        }

        // 새로운 페이지 보여주기
        pages[nowPageNum].SetActive(true);
    }

    /// <summary>
    /// Wraps around: going right from the last page shows page 0.
    /// </summary>
    public void RightButton()
    {
        // 현재 페이지 숨기기
        pages[nowPageNum].SetActive(false);

        nowPageNum++;
        if (nowPageNum >= pages.Length) // 페이지 번호가 마지막 페이지보다 크거나 같으면 첫 페이지로 순환
        {
            nowPageNum = 0;
        }

        // 새로운 페이지 보여주기
        pages[nowPageNum].SetActive(true);
    }
}
