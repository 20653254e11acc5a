# Stand-in for the IIDX 17 SIRIUS class ranking site (www.konami.jp ... class_show.php), which is gone.
# It serves the holders of a ZenvaTra data file (the tab-separated Shift-JIS format that 開く reads)
# as the EUC-JP ranking pages that SiriusClassGetter.ParseHtml reads; a page with no holders is not
# found. The program reaches it as an HTTP proxy:
#   python3 stubs/ranking_server.py DATA_FILE PORT
#   http_proxy=http://127.0.0.1:PORT mono src/bin/Debug/net48/ZenvaTra.exe
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

RANKING_PATH = "/bemani/bm2dx/bm2dx17/ranking/class_show.php"
PAGE_SIZE = 3


def load(path):
	with open(path, encoding="cp932") as f:
		return [line.rstrip("\r\n").split("\t") for line in f if line.count("\t") >= 8]


def page_html(rows, play_style, iidx_class, page):
	holders = [r for r in rows if r[1] == str(play_style) and r[2] == str(iidx_class)]
	if not holders[page * PAGE_SIZE:(page + 1) * PAGE_SIZE]:
		return None
	lines = ['<html>', '<body>', '<div id="rank_area">', '<table class="ranking">',
		'<tr>', '<th>DJ NAME</th>', '<th>達成率</th>', '<th>取得日</th>', '<th>所属エリア</th>', '<th>店舗</th>', '<th>コメント</th>', '</tr>']
	for name, _, _, rate, date, area, place_area, place, comment in holders[page * PAGE_SIZE:(page + 1) * PAGE_SIZE]:
		lines += ['<tr>',
			'<td>DJ ' + name.replace("&", "&amp;") + '</td>',
			'<td>' + rate + '％</td>',
			'<td>%s/%s %s:%s</td>' % (date[0:2], date[2:4], date[4:6], date[6:8]),
			'<td>' + area + '</td>',
			'<td>' + (place_area + ' / ' + place if place_area else place) + '</td>',
			'<td>' + comment + '</td>',
			'</tr>']
	lines.append('</table>')
	if len(holders) > (page + 1) * PAGE_SIZE:
		lines.append("<a href='class_show.php?type=%d&class=%d&page=%d'><img src='next.gif' alt=\"次へ\" /></a>" % (play_style, iidx_class, page + 1))
	lines += ['</div>', '</body>', '</html>']
	return "\n".join(lines) + "\n"


class RankingHandler(BaseHTTPRequestHandler):
	def do_GET(self):
		url = urlsplit(self.path)
		query = parse_qs(url.query)
		if url.path != RANKING_PATH or not all(k in query for k in ("type", "class", "page")):
			self.send_error(404)
			return
		html = page_html(self.server.rows, int(query["type"][0]), int(query["class"][0]), int(query["page"][0]))
		if html is None:
			self.send_error(404)
			return
		body = html.encode("euc_jp")
		self.send_response(200)
		self.send_header("Content-Type", "text/html; charset=EUC-JP")
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)


if __name__ == "__main__":
	server = HTTPServer(("127.0.0.1", int(sys.argv[2])), RankingHandler)
	server.rows = load(sys.argv[1])
	print("ranking stub on 127.0.0.1:%d" % server.server_port, flush=True)
	server.serve_forever()
